using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// Shows the parameter files of the ConfigFiles folder (relative to the working directory) in
    /// MyTreeView: one root node for the folder, its subfolders below it, then its files, each in name order. A file
    /// node's Text is the file name and its ToolTipText the full path, which the drag handlers
    /// load. The folder is created when missing, so the tree always has its root node.
    /// </summary>
    public class FileViewerClass
    {
        public TreeView MyTreeView;

        private readonly string RootFolder = "ConfigFiles";

        public FileViewerClass(TreeView Tree)
        {
            MyTreeView = Tree;
        }

        public void PopulateTreeView()
        {
            if (!Directory.Exists(RootFolder))
                Directory.CreateDirectory(RootFolder);

            DirectoryInfo Root = new DirectoryInfo(RootFolder);
            TreeNode RootNode = new TreeNode(Root.Name);
            RootNode.Tag = Root;
            AddFolder(Root, RootNode);

            MyTreeView.BeginUpdate();
            MyTreeView.Nodes.Clear();
            MyTreeView.Nodes.Add(RootNode);
            MyTreeView.EndUpdate();
        }

        public void RefreshTreeView()
        {
            PopulateTreeView();
        }

        private void AddFolder(DirectoryInfo Folder, TreeNode FolderNode)
        {
            foreach (DirectoryInfo SubFolder in Folder.GetDirectories().OrderBy(d => d.Name))
            {
                TreeNode Node = new TreeNode(SubFolder.Name, 0, 0);
                Node.Tag = SubFolder;
                AddFolder(SubFolder, Node);
                FolderNode.Nodes.Add(Node);
            }
            foreach (FileInfo File in Folder.GetFiles().OrderBy(f => f.Name))
            {
                TreeNode Node = new TreeNode(File.Name, 1, 1);
                Node.ToolTipText = File.FullName;
                FolderNode.Nodes.Add(Node);
            }
        }
    }
}
