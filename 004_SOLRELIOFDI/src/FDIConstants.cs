using Fdi.HCF.DDL.DDS;
using Fdi.DevicePackageFiles;
using Fdi.DDExpressionSolver;
using Fdi.HCF;
using Fdi.PC;
using SOLRELIO.Core;
using Fdi.DeviceAccess;
using Fdi.Tools;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Util;
using Fdi.Frame.Ui;
using SOLRELIO.UI;

namespace SOLRELIO.FDI
{
    public static class FDIConstants
    {
        /// <summary>
        /// These are default request values, used by index in ReadCommand. There are only two
        /// entries.
        /// </summary>
        public static int[] Value = { 0, 0 };
    }
}
