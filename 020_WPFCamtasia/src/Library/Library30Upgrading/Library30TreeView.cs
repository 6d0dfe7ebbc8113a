/*
 * Parses tree-view XML from an Assets/TreeView element into Asset30Folder and Asset30Node items.
 * Folders recurse, and each folder's nested items become its children.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using NeverTranslateNS;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30TreeView
    {
        public IEnumerable<Asset30BaseItem> Asset30Items { get; private set; }

        public Library30TreeView(string viewXML)
        {
            var modifiedLibPkgString = XMLStringEscaper.ReplaceWithXMLEscapeCodes(viewXML);
            var document = XDocument.Parse(modifiedLibPkgString);
            var assetElements = document.Element("Assets").Element(NeverTranslateClass.NeverTranslate("TreeView"));
            // ReadChildren is an iterator, so Asset30Items is built lazily and creates fresh item
            // objects on every enumeration.
            Asset30Items = ReadChildren(assetElements);
        }

        private IEnumerable<Asset30BaseItem> ReadChildren(XElement assets)
        {
            // At each level all folders are yielded before all nodes, so any interleaving in the
            // XML is not kept.
            foreach (var child in assets.Elements(NeverTranslateClass.NeverTranslate("Folder")))
            {
                // Folder names are trimmed, while node Name and DisplayName are taken exactly as
                // written.
                var folder = new Asset30Folder(child.Element(NeverTranslateClass.NeverTranslate("FolderName")).Value.Trim());
                // AddChildren enumerates the nested iterator at once, so a folder's children are
                // built before the folder is yielded.
                folder.AddChildren(ReadChildren(child));
                yield return folder;
            }
            foreach (var child in assets.Elements(NeverTranslateClass.NeverTranslate("Node")))
            {
                var node = new Asset30Node(child.Element(NeverTranslateClass.NeverTranslate("Name")).Value, child.Element(NeverTranslateClass.NeverTranslate("DisplayName")).Value);

                yield return node;
            }
        }
    }
}
