/*
 * Describes the connection-check job. The base receives an empty path, the extension is empty, and
 * unlike the export job the IO filter is left as the base sets it.
 */
using System;
using SFAdministrationTool.Data;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Process
{
    public class CheckConnectionInstruction : ProcessInstruction
    {
        public const string NAME = "Check the connection";
        public const string NAME_ACCESSKEY = "&Check the connection";
        public const string EXT = "";

        public CheckConnectionInstruction() : base(String.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
        }

    }
}
