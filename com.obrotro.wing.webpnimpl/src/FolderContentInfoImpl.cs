/*
 * Holds the result of listing one folder: the folder's own info, a search status, and its children
 * split into sub-folders and leaf resources. The constructor does all the work once. It rejects a
 * missing folder or status, sorts the children into two groups by runtime type, and orders each
 * group with the shared comparator. The getters then only hand back the stored values.
 */
namespace com.obrotro.wing.webpnimpl {
    /// <summary>
    ///<para> Provides concrete implementation of FolderContentInfo.  See that class
    /// for documentation.</para>
    ///</summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/webpn/FolderContentInfo;")]
    [com.ms.vjsharp.cor.JavaFlags(48)]
    public sealed class FolderContentInfoImpl : com.obrotro.wing.webpn.FolderContentInfo {
        /// <summary>
        /// Shared by every instance. The constructor sorts both child groups with it, so
        /// sub-folders and resources follow the same ordering rule.
        /// </summary>
        private static java.util.Comparator displayableCptr;
        
        private com.obrotro.wing.webpn.SearchStatus status;
        
        private com.obrotro.wing.webpn.FolderInfo self;
        
        private com.obrotro.wing.webpn.ResourceInfo[] leafResources;
        
        private com.obrotro.wing.webpn.FolderInfo[] subFolders;
        
        /// <summary>
        /// A null children array yields two empty arrays, so the getters and getNumChildren always
        /// find non-null arrays.
        /// </summary>
        public FolderContentInfoImpl(com.obrotro.wing.webpn.FolderInfo self, com.obrotro.wing.webpn.ResourceInfo[] children, com.obrotro.wing.webpn.SearchStatus status) {
            if ((object)self == null) {
                throw new java.lang.IllegalArgumentException("FolderContentInfo must be given info about \'self\'");
            }
            if ((object)status == null) {
                throw new java.lang.IllegalArgumentException("search status must be non-null");
            }
            this.self = self;
            this.status = status;
            if (children == null) {
                this.leafResources = new com.obrotro.wing.webpn.ResourceInfo[0];
                this.subFolders = new com.obrotro.wing.webpn.FolderInfo[0];
            }
            else {
                java.util.ArrayList resources = new java.util.ArrayList();
                java.util.ArrayList folders = new java.util.ArrayList();
                // Children are split by runtime type: anything implementing FolderInfo goes to
                // folders, and everything else goes to resources. For example, two folders and
                // three files give arrays of length 2 and 3.
                for (int i = 0; i < children.Length; i++) {
                    if (this.isFolder(children[i])) {
                        folders.add(children[i]);
                    }
                    else {
                        resources.add(children[i]);
                    }
                }
                // Each group is sorted on its own, so folders never interleave with resources in
                // the stored arrays.
                java.util.Collections.sort(folders, displayableCptr);
                java.util.Collections.sort(resources, displayableCptr);
                this.subFolders = new com.obrotro.wing.webpn.FolderInfo[folders.size()];
                // The target array is sized to match the list, so toArray fills it in place
                // instead of allocating another.
                folders.toArray(subFolders);
                this.leafResources = new com.obrotro.wing.webpn.ResourceInfo[resources.size()];
                resources.toArray(leafResources);
            }
        }
        
        public com.obrotro.wing.webpn.SearchStatus getStatus() {
            return status;
        }
        
        public com.obrotro.wing.webpn.ResourceInfo[] getLeafResources() {
            return leafResources;
        }
        
        public com.obrotro.wing.webpn.FolderInfo[] getSubFolders() {
            return subFolders;
        }
        
        /// <summary>
        /// Sums the two groups; with the two-folder, three-file example this gives 5.
        /// </summary>
        public int getNumChildren() {
            return (leafResources.Length + subFolders.Length);
        }
        
        public com.obrotro.wing.webpn.FolderInfo getSelf() {
            return self;
        }
        
        private bool isFolder(com.obrotro.wing.webpn.ResourceInfo resource) {
            return (resource is com.obrotro.wing.webpn.FolderInfo);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
