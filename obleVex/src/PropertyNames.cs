/*
 * Property names that FmlElementBase compares against PropertyInfo.Name during merging and change
 * detection, such as ItemsDictionary, Clear and SelectedIndices. Each must match the C# property
 * name exactly, or the special handling stops applying.
 */
namespace obleVex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class PropertyNames
    {
        // Property Names that has a role in profile merge
        public const string ItemsDictionary = "ItemsDictionary";
        public const string Items = "Items";
        public const string Image = "Image";
        public const string ControlsInsidePanel = "ControlsInsidePanel";
        public const string ItemsWithImages = "ItemsWithImages";
        public const string Clear = "Clear";
        public const string PreScan_Get = "PreScan_Get";
        public const string PostScan_Get = "PostScan_Get";
        public const string OffLineProcessing_Get = "OffLineProcessing_Get";
        public const string SelectedIndices = "SelectedIndices";
    }
}
