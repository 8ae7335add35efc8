// A plain stand-in for Office's add-in runtime and its ribbon (Microsoft.Office.Tools and the Visual
// Studio Tools runtime), not the runtime itself: only the members that the add-in calls and that the
// host program needs to load it. Ribbon controls keep what the designer code sets; layout calls do
// nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>
    /// Marks the class that the host creates to start an add-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int aIndex)
        {
        }
    }

    /// <summary>
    /// How the host drives an add-in, in this order, then OnShutdown at quit.
    /// </summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider aHostContext);

        void InitializeDataBindings();

        void FinishInitialization();

        void OnShutdown();
    }

    public interface IHostItemProvider
    {
    }

    /// <summary>
    /// The cached data of a document; this host has none.
    /// </summary>
    public interface ICachedDataHost
    {
        Boolean IsCacheInitialized { get; }

        void FillCachedData(object aHostItem);

        void StartCaching(object aHostItem, String aMemberName);

        void StopCaching(object aHostItem, String aMemberName);

        Boolean IsCached(object aHostItem, String aMemberName);

        Boolean NeedsFill(object aHostItem, String aMemberName);
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    public interface IOfficeEntryPoint
    {
    }
}

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular,
        RibbonControlSizeLarge
    }
}

namespace Microsoft.Office.Tools
{
    public class AddIn : IEntryPoint
    {
        public AddIn(String aPrimaryCookie, String aIdentifier)
        {
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected IServiceProvider HostContext { get; private set; }

        protected object ItemProvider
        {
            get { return HostContext.GetService(typeof(IHostItemProvider)); }
        }

        protected ICachedDataHost DataHost
        {
            get { return null; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// A host item, such as the Application, as the host hands it on.
        /// </summary>
        protected T GetHostItem<T>(Type aType, String aCookie)
        {
            return (T)HostContext.GetService(aType);
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        void IEntryPoint.Initialize(IServiceProvider aHostContext)
        {
            HostContext = aHostContext;
            Initialize();
        }

        void IEntryPoint.InitializeDataBindings()
        {
            InitializeDataBindings();
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }
    }

    /// <summary>
    /// Holds no task pane.
    /// </summary>
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        public CustomTaskPaneCollection(IHostItemProvider aItemProvider, IServiceProvider aHostContext, String aPrimaryCookie, object aContainer, String aIdentifier)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType
    {
        Custom,
        Office
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonControl
    {
        public RibbonControl()
        {
            Enabled = true;
        }

        public String Name { get; set; }

        public String Label { get; set; }

        public Boolean Enabled { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(Boolean aPerformLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonTab : RibbonControl
    {
        public RibbonTab()
        {
            ControlId = new RibbonControlId();
            Groups = new List<RibbonGroup>();
        }

        public RibbonControlId ControlId { get; private set; }

        public List<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonControl
    {
        public RibbonGroup()
        {
            Items = new List<RibbonControl>();
        }

        public List<RibbonControl> Items { get; private set; }
    }

    public class RibbonSeparator : RibbonControl
    {
    }

    public class RibbonButton : RibbonControl
    {
        public event EventHandler<RibbonControlEventArgs> Click;

        public System.Drawing.Image Image { get; set; }

        public Boolean ShowImage { get; set; }

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

        /// <summary>
        /// Raises Click when the button is enabled, as a user's click does.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled)
            {
                Click?.Invoke(this, new RibbonControlEventArgs());
            }
        }
    }

    public class OfficeRibbon : Component
    {
        public OfficeRibbon()
        {
            Tabs = new List<RibbonTab>();
        }

        public event EventHandler<RibbonUIEventArgs> Load;

        public String Name { get; set; }

        public String RibbonType { get; set; }

        public List<RibbonTab> Tabs { get; private set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(Boolean aPerformLayout)
        {
        }

        /// <summary>
        /// Raises Load, as the host does once the ribbon is created.
        /// </summary>
        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonReadOnlyCollection
    {
        /// <summary>
        /// The ribbons that the host has loaded.
        /// </summary>
        internal static List<OfficeRibbon> theLoadedRibbons = new List<OfficeRibbon>();

        public T GetRibbon<T>() where T : OfficeRibbon
        {
            return theLoadedRibbons.OfType<T>().FirstOrDefault();
        }
    }
}
