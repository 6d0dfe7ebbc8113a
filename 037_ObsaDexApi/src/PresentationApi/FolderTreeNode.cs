namespace ObsaDex.Api.PresentationApi
{
    public class FolderTreeNode
    {
        [Newtonsoft.Json.JsonProperty("Hash", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Hash { get; set; }

        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Starts empty, so a node sent without sub-folders is a leaf rather than a null list.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SubFolders", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FolderTreeNode> SubFolders { get; set; } = new System.Collections.ObjectModel.Collection<FolderTreeNode>();
    }
}
