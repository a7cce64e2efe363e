/*
 * Code-behind for a hearing lookup user control whose protected fields ASP.NET binds to markup
 * controls of the same IDs. Besides the search boxes and the gdHearingList grid, it declares
 * columns for hearing type, result and completion date, and a record-results menu command. Its
 * only code attaches the empty Page_Load handler during initialization.
 */
namespace Welririx.CDR.Planning {
    
    
    public partial class HearingLookup : System.Web.UI.UserControl {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebLocation;
        protected Welririx.UI.Web.Controls.EditBox ebName;
        protected Welririx.UI.Web.Controls.EditBox ebScheduleOn;
        protected Welririx.UI.Web.Controls.EditBox ebDocketNum;
        protected Welririx.UI.Web.Controls.Grid gdHearingList;
        protected Welririx.UI.Web.Controls.EditBox ebHearingKey;
        protected Welririx.UI.Web.Controls.EditBox ebHearingType;
        protected Welririx.UI.Web.Controls.GridColumn gcHearingType;
        protected Welririx.UI.Web.Controls.EditBox ebResult;
        protected Welririx.UI.Web.Controls.CheckBox cbNoResult;
        protected Welririx.UI.Web.Controls.GridColumn gcResult;
        /// <summary>
        /// Menu command field for recording results. No code here attaches a handler to it.
        /// </summary>
        protected Welririx.UI.Web.Controls.MenuCommand mcmdRecordResults;
        protected Welririx.UI.Web.Controls.GridColumn gcCompleteDate;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.EditBox ebApplicationType;
        protected Welririx.UI.Web.Controls.EditBox ebApplicationNum;
        protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;

        private void Page_Load(object sender, System.EventArgs e) {
        }

        protected override void OnInit(System.EventArgs e) {
            // InitializeComponent is called before base.OnInit, so the Load handler is in place
            // well before Load fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.Load += new System.EventHandler(Page_Load);
        }
    }
}
