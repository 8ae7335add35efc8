namespace TonCutExcelAddIn
{

    /// <summary>
    /// Contains an instance of all user code class used by this project.
    /// </summary>
    internal sealed class Globals
    {
        /// <summary>
        /// Private static members to hold references to the user code instances.
        /// These are set by the Initialize() method, which is called by the infrastructure.
        /// </summary>
        private static ThisAddIn _ThisAddIn;
        /// <summary>
        /// Created lazily on first access to Ribbons.
        /// </summary>
        private static ThisRibbonCollection _ThisRibbonCollection;
        private Globals() { } // class is not intended to be instantiated.

        /// <summary>
        /// Gets a reference to the ThisAddIn class instance.
        /// </summary>
        internal static ThisAddIn ThisAddIn
        {
            get { return _ThisAddIn; }
            // Only the first assignment is kept. Any later one throws NotSupportedException, so
            // the instance cannot be swapped.
            set
            {
                if (_ThisAddIn == null)
                    _ThisAddIn = value;
                else
                    throw new System.NotSupportedException();
            }
        }

        /// <summary> 
        /// Gets a reference to the ThisRibbonCollection class instance. 
        /// </summary> 
        internal static ThisRibbonCollection Ribbons
        {
            // The first call creates the collection, and every later call returns that same
            // instance.
            get
            {
                if (_ThisRibbonCollection == null)
                    _ThisRibbonCollection = new ThisRibbonCollection();
                return _ThisRibbonCollection;
            }
        }
    }
}
