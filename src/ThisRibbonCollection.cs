/*
 * Gives typed access to the add-in's rbTonCut ribbon through GetRibbon.
 */
using Microsoft.Office.Tools.Ribbon;

namespace TonCutExcelAddIn
{
    public partial class ThisRibbonCollection : RibbonReadOnlyCollection
    {
        internal rbTonCut Ribbon1
        {
            get { return this.GetRibbon<rbTonCut>(); }
        }
    }
}
