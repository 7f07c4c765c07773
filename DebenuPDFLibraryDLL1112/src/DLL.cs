using System.Collections.Generic;

//debenu 

namespace DebenuPDFLibraryDLL1112
{
    internal partial class DLL
    {
        /// <summary>
        /// Must be assigned before RegisterForShutdown is called, or Add throws.
        /// </summary>
        private List<int> shutDownList;

        /// <summary>
        /// Call this immediately after using a DLL.
        /// The DLL will then be shut down when required during shutdown.
        /// </summary>
        public void RegisterForShutdown(int instanceID)
        {
            // Duplicates are kept, so registering the same ID twice stores it twice.
            this.shutDownList.Add(instanceID);
        }
    }
}
