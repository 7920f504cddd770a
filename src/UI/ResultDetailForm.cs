/*
 * Shows the per-item outcome of a process run in a read-only grid and lets the user save it as
 * XML. One constructor takes a data manager and lists its scan fronts by host name; the other
 * takes a single scan front and lists its users. Both set exactly one of the two source fields,
 * then build the designer controls, localize headers and title, and fill the grid. The save
 * handler later walks that grid's rows and writes one Item element per row.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SFAdministrationTool;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

#endregion // Using Directives

namespace SFAdministrationTool.UI
{
    public partial class ResultDetailForm : System.Windows.Forms.Form
    {
        #region Member

        /// <summary>
        /// Element and attribute names for the saved file: a Results root holding one Item element
        /// per grid row, with name, result, status, error_no and error_detail attributes.
        /// </summary>
        protected const string XMLROOT = "Results";
        protected const string XMLNODENAME = "Item";
        protected const string XMLNODEATTR_NAME = "name";
        protected const string XMLNODEATTR_RESULT = "result";
        protected const string XMLNODEATTR_STATUS = "status";
        protected const string XMLNODEATTR_NO = "error_no";
        protected const string XMLNODEATTR_DETAIL = "error_detail";

        /// <summary>
        /// After construction exactly one of _Manager and _ScanFront is non-null; the grid methods
        /// test _Manager first, so that field decides which source is shown.
        /// </summary>
        private SFDataManager _Manager;
        private ScanFront _ScanFront;
        private ProcessInstruction _Instruction;
        #endregion // Member

        #region Private Methods

        /// <summary>
        /// Picks the first column's header by source: IP address / device name for a manager, user
        /// name for a single scan front. Runs after InitializeComponent, since the columns it
        /// labels are created there.
        /// </summary>
        protected void InitializeGridView()
        {
            if (this._Manager != null)
            {
                // [IP address]
                this.Column_IPAddress.HeaderText = TorvidexLoc.GetLoc().Loc("IP address") + " / "
                    + TorvidexLoc.GetLoc().Loc("Device name~web");
            }
            else if (this._ScanFront != null)
            {
                // [Username]
                this.Column_IPAddress.HeaderText = TorvidexLoc.GetLoc().Loc("User name");
            }
            // [Result]
            this.Column_Result.HeaderText = TorvidexLoc.GetLoc().Loc("Result");
            // [Status]
            this.Column_Status.HeaderText = TorvidexLoc.GetLoc().Loc("Status");
            // [Error No.]
            this.Column_ErrorNo.HeaderText = TorvidexLoc.GetLoc().Loc("Error No.");
            // [Error detail]
            this.Column_ErrorDetail.HeaderText = TorvidexLoc.GetLoc().Loc("Error detail");
        }

        protected void InitializeForm()
        {
            // [Details]
            this.Text = TorvidexLoc.GetLoc().Loc("Details~title");
        }

        /// <summary>
        /// Only error number 0 counts as success; any other value, negative included, is a failure.
        /// </summary>
        protected bool FailOrSuccess(int ErrorNo)
        {
            bool blResult = false;
            if (ErrorNo == 0)
            {
                blResult = true;
            }
            return blResult;
        }

        /// <summary>
        /// Turns an error number into the localized text shown in the Result column and saved as
        /// the result attribute, e.g. 0 gives the Succeeded text and 5 the Failed text.
        /// </summary>
        protected string FailOrSuccessString(int ErrorNo)
        {
            bool blResult = FailOrSuccess(ErrorNo);
            string sResult = string.Empty;

            if (blResult)
            {
                // [Succeeded]
                sResult = TorvidexLoc.GetLoc().Loc("Succeeded");
            }
            else
            {
                // [Failed]
                sResult = TorvidexLoc.GetLoc().Loc("Failed");
            }
            return sResult;
        }

        /// <summary>
        /// Besides localizing the buttons, fills the grid with one row per listed scan front or
        /// active user, coloring cells by error and status. Reads _Instruction, so the
        /// constructor's instruction must not be null.
        /// </summary>
        protected void InitializeButton()
        {
            // [OK]
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
            // [&Save...]
            this.button_SaveXML.Text = TorvidexLoc.GetLoc().Loc("&Save") + "...";

            Type objTarget = this._Instruction.GetType();
            // Index of the row being filled; it advances only when a row is added, so it lags j
            // once an entry is skipped. With three scan fronts where only the first and third are
            // active, the third one fills row 1 while j is 2.
            int i = 0;
            if (this._Manager != null)
            {
                for (int j = 0; j < this._Manager.ScanFrontCount; j++)
                {
                    ScanFront objScanFront = this._Manager.GetScanFront(j);
                    // Inactive scan fronts are skipped, except when the instruction is named
                    // "Import Data", where every scan front gets a row.
                    if (objScanFront.Active
                        || "Import Data" == this._Instruction.Name)
                    {
                        //Error Detail
                        string sError = string.Empty;
                        // Error 12 shows the scan front's own error text; every other number, 0
                        // included, is mapped to text by AdminToolException.ErrorNo2String.
                        if (objScanFront.LastError == 12)
                        {
                            //Error Detail
                            sError = objScanFront.LastErrorString;
                        }
                        else
                        {
                            sError = AdminToolException.ErrorNo2String(objScanFront.LastError);
                        }
                        // Cell order must match the designer's column order: name, result, status,
                        // error number, error detail. Each value is a string, which the save
                        // handler relies on when it casts cell values.
                        this.dataGridView.Rows.Add(objScanFront.HostName
                            , this.FailOrSuccessString(objScanFront.LastError)
                            , StatusConverter.GetConverter().ToString(objScanFront.Status)
                            , objScanFront.LastError.ToString()
                            , sError);

                        // Result cell color uses the same test as FailOrSuccess: aquamarine for 0,
                        // magenta otherwise.
                        if (objScanFront.LastError == 0)
                        {
                            // [Succeeded] Color Change
                            this.dataGridView.Rows[i].Cells[Column_Result.Name].Style.BackColor = Color.Aquamarine;
                        }
                        else
                        {
                            // [Failed] Color Change
                            this.dataGridView.Rows[i].Cells[Column_Result.Name].Style.BackColor = Color.Magenta;
                        }
                        // Status cell color: aqua for NoConnect and RegistSuccess, unchanged for
                        // DisConnect and Abort, yellow for every other status.
                        switch (objScanFront.Status)
                        {
                            case CurrentStatus.NoConnect:
                            case CurrentStatus.RegistSuccess:
                                {
                                    // [Succeeded] [Connected to the scanning device] Color Change
                                    this.dataGridView.Rows[i].Cells[Column_Status.Name].Style.BackColor =   Color.Aqua;
                                    break;
                                }
                            case CurrentStatus.DisConnect:
                            case CurrentStatus.Abort:
                                {
                                    //DoNothing
                                    break;
                                }
                            default:
                                {
                                    // [Failed] [Another than the above] Color Change
                                    this.dataGridView.Rows[i].Cells[Column_Status.Name].Style.BackColor = Color.Yellow;
                                    break;
                                }
                        }
                        i++;
                    }
                }
                // Returning here means that with a manager set, the single scan front branch is
                // never reached.
                return;
            }

            if (this._ScanFront != null)
            {
                for (int j = 0; j < this._ScanFront.User.Count; j++)
                {
                    SFUser objUser = this._ScanFront.User[j];
                    // Inactive users are skipped; there is no "Import Data" exception as in the
                    // manager branch.
                    if (objUser.Active)
                    {
                        //Error Detail
                        string sError = string.Empty;
                        if (objUser.LastError == 12)
                        {
                            //Error Detail
                            sError = objUser.LastErrorString;
                        }
                        else
                        {
                            sError = AdminToolException.ErrorNo2String(objUser.LastError);
                        }
                        // The Status cell gets an empty string here; the whole column is hidden
                        // once all rows are added.
                        this.dataGridView.Rows.Add(objUser.Name
                            , this.FailOrSuccessString(objUser.LastError)
                            , string.Empty
                            , objUser.LastError.ToString()
                            , sError);

                        if (objUser.LastError == 0)
                        {
                            // [Succeeded] Color Change
                            this.dataGridView.Rows[i].Cells[Column_Result.Name].Style.BackColor = Color.Aquamarine;
                        }
                        else
                        {
                            // [Failed] Color Change
                            this.dataGridView.Rows[i].Cells[Column_Result.Name].Style.BackColor = Color.Magenta;
                        }
                        // Unlike the manager branch, only NoConnect turns the status cell aqua,
                        // and RegistSuccess falls to the yellow default.
                        switch (objUser.Status)
                        {
                            case CurrentStatus.NoConnect:
                                {
                                    // [Succeeded] Color Change
                                    this.dataGridView.Rows[i].Cells[Column_Status.Name].Style.BackColor = Color.Aqua;
                                    break;
                                }
                            case CurrentStatus.DisConnect:
                            case CurrentStatus.Abort:
                                {
                                    //DoNothing
                                    break;
                                }
                            default:
                                {
                                    // [Failed] [Another than the above] Color Change
                                    this.dataGridView.Rows[i].Cells[Column_Status.Name].Style.BackColor = Color.Yellow;
                                    break;
                                }
                        }
                        i++;
                    }
                }
                // Hiding the column keeps its cells, so the save handler can still read them.
                this.dataGridView.Columns[Column_Status.Name].Visible = false;
            }
        }

        #endregion // Private Methods

        #region Public Methods

        // Initialization (Manager)
        public ResultDetailForm(SFDataManager manager, ProcessInstruction instruction)
        {
            // SFDataManager
            this._Manager = manager;
            // Clearing _ScanFront keeps the grid methods on the manager branch.
            this._ScanFront = null;
            // ProcessInstruction
            this._Instruction = instruction;

            // InitializeComponent
            InitializeComponent();

            // Order matters: InitializeComponent creates the columns and buttons these calls
            // touch, and the source fields must already be set because InitializeGridView and
            // InitializeButton test them.
            this.InitializeGridView();

            this.InitializeForm();

            this.InitializeButton();

            // LayoutRightToLeft
            if (Utility.isLayoutRightToLeftEnv())
            {
                // In a right-to-left environment both properties are set; RightToLeftLayout
                // mirrors the form only together with RightToLeft set to Yes.
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        // Initialization (Scan Front)
        public ResultDetailForm(ScanFront scanfront, ProcessInstruction instruction)
        {
            // Clearing _Manager sends the grid methods down the single scan front branch.
            this._Manager = null;
            // ScanFront
            this._ScanFront = scanfront;
            // ProcessInstruction
            this._Instruction = instruction;

            InitializeForm();

            // InitializeComponent
            InitializeComponent();

            this.InitializeGridView();

            this.InitializeForm();

            this.InitializeButton();

            // LayoutRightToLeft
            if (Utility.isLayoutRightToLeftEnv())
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }


        }

        // [OK]Button
        private void button_Return_Click(object sender, EventArgs e)
        {
            // Also reached by pressing Enter, since the designer makes this button the form's
            // AcceptButton.
            Close();
        }

        // [Save...]Button
        private void button_SaveXML_Click(object sender, EventArgs e)
        {
            //Result File
            string sResultFilename = string.Empty;
            //SaveFileDialog
            SaveFileDialog objSaveFileDialog = new SaveFileDialog();
            // Default Extension
            objSaveFileDialog.DefaultExt = ".xml";
            //Filter Status
            objSaveFileDialog.Filter = string.Format("Dat files (*{0})|*{0}"
                , objSaveFileDialog.DefaultExt);

            // Cancelling disposes the dialog and writes nothing; otherwise the chosen path is kept
            // and the dialog disposed before writing.
            DialogResult objResult = objSaveFileDialog.ShowDialog();
            if (objResult != DialogResult.OK)
            {
                objSaveFileDialog.Dispose();
                return;
            }
            sResultFilename = objSaveFileDialog.FileName;
            objSaveFileDialog.Dispose();

            System.Xml.XmlWriterSettings objWriterSettings = new System.Xml.XmlWriterSettings();
            // With CheckCharacters off, the writer does not reject cell text containing characters
            // outside the XML range; CloseOutput closes the file when the writer is disposed at
            // the end of the using block.
            objWriterSettings.CheckCharacters = false;
            objWriterSettings.CloseOutput = true;
            objWriterSettings.ConformanceLevel = System.Xml.ConformanceLevel.Document;
            objWriterSettings.Encoding = Encoding.UTF8;
            objWriterSettings.Indent = true;

            Type objTarget = this._Instruction.GetType();

            using (System.Xml.XmlWriter objWriter = System.Xml.XmlWriter.Create(sResultFilename, objWriterSettings))
            {
                objWriter.WriteStartDocument();
                objWriter.WriteStartElement(XMLROOT);

                string strUserName = string.Empty;
                string strStatus = string.Empty;
                string strErrorNo = string.Empty;
                string strResult = string.Empty;
                string strDetailError = string.Empty;

                // Rows are written in grid order. The grid disallows adding rows, so there is no
                // trailing new-row entry to skip.
                foreach (DataGridViewRow item in dataGridView.Rows)
                {
                    // [IP address]/[Device Name]
                    // [User Name]
                    strUserName = (string)item.Cells[Column_IPAddress.Name].Value;
                    // The status attribute is written empty when the instruction's exact type is
                    // BackUpUsersInstruction or DeleteUsersInstruction; a subclass of either does
                    // not match this comparison.
                    if (objTarget == typeof(BackUpUsersInstruction)
                        || objTarget == typeof(DeleteUsersInstruction))
                    {
                        strStatus = string.Empty;
                    }
                    else
                    {
                        // Status
                        strStatus = (string)item.Cells[Column_Status.Name].Value;
                    }
                    // Error code
                    strErrorNo = (string)item.Cells[Column_ErrorNo.Name].Value;
                    // Result
                    strResult = (string)item.Cells[Column_Result.Name].Value;
                    // Detail
                    strDetailError = (string)item.Cells[Column_ErrorDetail.Name].Value;

                    // Each Item is an empty element with five attributes, e.g. a host name, the
                    // localized Succeeded text, a status, "0" and the mapped detail text.
                    objWriter.WriteStartElement(XMLNODENAME);
                    objWriter.WriteStartAttribute(XMLNODEATTR_NAME);
                    objWriter.WriteString(strUserName);
                    objWriter.WriteEndAttribute();
                    objWriter.WriteStartAttribute(XMLNODEATTR_RESULT);
                    objWriter.WriteString(strResult);
                    objWriter.WriteEndAttribute();
                    objWriter.WriteStartAttribute(XMLNODEATTR_STATUS);
                    objWriter.WriteString(strStatus);
                    objWriter.WriteEndAttribute();
                    objWriter.WriteStartAttribute(XMLNODEATTR_NO);
                    objWriter.WriteString(strErrorNo);
                    objWriter.WriteEndAttribute();
                    objWriter.WriteStartAttribute(XMLNODEATTR_DETAIL);
                    objWriter.WriteString(strDetailError);
                    objWriter.WriteEndAttribute();
                    objWriter.WriteEndElement();
                }

                // Closes the Results root opened before the loop; with no rows the file holds only
                // an empty Results element.
                objWriter.WriteEndElement(); //"XMLROOT"
                objWriter.WriteEndDocument();
            }
        }
        #endregion
    }
}
