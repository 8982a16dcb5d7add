/*
 * Compares two parameter files picked from two tree views and lists the parameters whose values
 * differ in a grid. PopulateTreeView fills both trees from the same "ConfigFiles" folder and
 * stores each file's full path in its node's ToolTipText. Compare reads those paths from the two
 * selected nodes, loads the reference file and then the new file into the shared ParamSet, filters
 * the results into DifferenceSet, and writes one grid row per difference. CreateDocumention then
 * copies the grid rows into an HTML table. The caller must assign NewFileTree, ReferenceFileTree
 * and Grid, and must populate the trees before calling Setup or the Refresh methods, because those
 * expand Nodes[0].
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace Talvevan
{
	class CompareServiceClass
	{

		/// <summary>
		/// Cell positions used by DisplayDifferences. They must match the column order of Grid,
		/// because CreateDocumention reads cells 0 to 8 by number and writes headers in the same
		/// order.
		/// </summary>
		private const int LOOP_COL_INDEX = 0;
		private const int NAME_COL_INDEX = 1;
		private const int COE_COL_INDEX = 2;
		private const int SI_COL_INDEX = 3;
		private const int CLASS_COL_INDEX = 4;
		private const int MEMBER_COL_INDEX = 5;
		private const int INSTANCE_COL_INDEX = 6;
		private const int VALUE_COL_INDEX = 7;
		private const int REFERENCE_COL_INDEX = 8;

		public		TreeView NewFileTree;
		public		TreeView ReferenceFileTree;
		public		DataGridView Grid;

		public		ParameterSetClass		ParamSet;
		public		List<ParameterClass>	DifferenceSet;

		/// <summary>
		/// Relative path, so it is resolved against the process's current directory.
		/// </summary>
		private	string CurrentDirRootName;


		public CompareServiceClass()
		{
			CurrentDirRootName = "ConfigFiles";
			ParamSet = new ParameterSetClass();
			DifferenceSet = new List<ParameterClass>();
			
		}

		public void LoadNewFileTree()
		{
			if(NewFileTree == null) return;

			PopulateTreeView(NewFileTree);
		}

		public void LoadReferenceFileTree()
		{
			if(ReferenceFileTree == null) return;
			
			PopulateTreeView(ReferenceFileTree);
		}

		/// <summary>
		/// Rebuilds the tree and expands its root. PopulateTreeView creates the root folder if it
		/// is missing, so Nodes[0] exists once it has run on a non-null tree.
		/// </summary>
		public void RefreshFile1Tree()
		{
			PopulateTreeView(NewFileTree);
			NewFileTree.Nodes[0].Expand();
		}
		
		public void RefreshFile2Tree()
		{
			PopulateTreeView(ReferenceFileTree);
			ReferenceFileTree.Nodes[0].Expand();
		}
		
		/// <summary>
		/// Hooks the highlight handlers and expands each root, so both trees must already be
		/// populated. Each call adds the handlers again.
		/// </summary>
		public void Setup()
		{
			NewFileTree.BeforeSelect += new TreeViewCancelEventHandler(NewFileTree_BeforeSelect);
			NewFileTree.AfterSelect += new TreeViewEventHandler(NewFileTree_AfterSelect);
			NewFileTree.Nodes[0].Expand();


			ReferenceFileTree.BeforeSelect += new TreeViewCancelEventHandler(ReferenceFileTree_BeforeSelect);
			ReferenceFileTree.AfterSelect += new TreeViewEventHandler(ReferenceFileTree_AfterSelect);
			ReferenceFileTree.Nodes[0].Expand();
		}

		/// <summary>
		/// Returns without doing anything unless both trees have a selection. Only file nodes carry
		/// a path in ToolTipText; folder nodes get none from BuildFilesInDirectory.
		/// </summary>
		public void Compare(bool CompareReadOnlys)
		{
			string NewSelectedFileName;
			string RefSelectedFileName;
			
			if(NewFileTree.SelectedNode == null) return;
			if(ReferenceFileTree.SelectedNode == null) return;
			
			NewSelectedFileName = NewFileTree.SelectedNode.ToolTipText;
			RefSelectedFileName = ReferenceFileTree.SelectedNode.ToolTipText;
			
			// The set is cleared first so rows from an earlier comparison are not carried over.
			// The reference file is loaded with the flag set before the new file is loaded with it
			// cleared.
			ParamSet.Parameters.Clear();
			ParamSet.LoadFromFile(RefSelectedFileName, true);
			ParamSet.LoadFromFile(NewSelectedFileName, false);

			FindDifferences(CompareReadOnlys);
			DisplayDifferences();
		}

		/// <summary>
		/// A parameter counts as different when CompareTo between Value and ReferenceValue is
		/// nonzero. Parameters with Access "R" are skipped unless CompareReadOnlys is true.
		/// </summary>
		private void FindDifferences(bool CompareReadOnlys)
		{
			DifferenceSet.Clear();

			foreach(ParameterClass P in ParamSet.Parameters)
			{
				if(CompareReadOnlys == false && P.Access == "R"){continue;}

				if(P.Value.CompareTo(P.ReferenceValue) != 0)
				{
					// skip disconnect block
					if((P.CoeIndex & 0x2000) == 0x2000){continue;}
					if((P.CoeIndex & 0x6000) == 0x6000){continue;}
					// Example: CoeIndex 0x2A05 has bit 0x2000 set and is skipped, while 0x1805
					// passes both masks and is recorded.
					DifferenceSet.Add(P);
				}
			}
		}

		/// <summary>
		/// Rebuilds the grid from DifferenceSet. Hex columns are zero-padded, so CoeIndex 0x1A0
		/// shows as "0x01A0" and SubIndex 5 shows as "0x05".
		/// </summary>
		private void DisplayDifferences()
		{	
			int Ndx;

			Grid.Rows.Clear();
			
			foreach(ParameterClass P in DifferenceSet)
			{
				Ndx = Grid.Rows.Add();
				Grid.Rows[Ndx].Cells[LOOP_COL_INDEX].Value = P.Instance;
				Grid.Rows[Ndx].Cells[NAME_COL_INDEX].Value = P.Name;
				Grid.Rows[Ndx].Cells[VALUE_COL_INDEX].Value = P.Value.Float.ToString();
				Grid.Rows[Ndx].Cells[COE_COL_INDEX].Value = "0x" + P.CoeIndex.ToString("X4");
				Grid.Rows[Ndx].Cells[SI_COL_INDEX].Value = "0x" + P.CoeSubIndex.ToString("X2");
				Grid.Rows[Ndx].Cells[CLASS_COL_INDEX].Value = "0x" + P.Class.ToString("X2");
				Grid.Rows[Ndx].Cells[MEMBER_COL_INDEX].Value = P.Member.ToString();
				Grid.Rows[Ndx].Cells[INSTANCE_COL_INDEX].Value = P.Instance.ToString();  
				Grid.Rows[Ndx].Cells[REFERENCE_COL_INDEX].Value = P.ReferenceValue.Float.ToString();
			}

			// The loop column holds the raw Instance value rather than a string, so the sort
			// compares those values.
			Grid.Sort(Grid.Columns[LOOP_COL_INDEX], ListSortDirection.Ascending);
		}

		/// <summary>
		/// Creates "Documentation" under the current directory, while the dialog opens under
		/// StartupPath; the two match only when the working directory is the startup folder. Cancel
		/// returns before any file is created.
		/// </summary>
		public void CreateDocumention()
		{
			StreamWriter DocFile;
			SaveFileDialog DlgSave = new SaveFileDialog();

			if (!System.IO.Directory.Exists("Documentation"))
			{
				System.IO.Directory.CreateDirectory("Documentation");
			}

			DlgSave.Title = "Select Documentation File (*.HTML)";
			DlgSave.InitialDirectory = Application.StartupPath + "\\Documentation";
			DlgSave.Filter = "HTML|*.html";
			
			if(DlgSave.ShowDialog() == DialogResult.Cancel) return;
			
			DocFile = new StreamWriter(DlgSave.FileName);

			DocFile.WriteLine("<html>");
			DocFile.WriteLine("<body>");
			DocFile.WriteLine(@"<font face=""arial"">");
			DocFile.WriteLine(@"<table border=""1"">");

			string data;
			data  = "<tr>";
			data += "<th>Loop</th>";
			data += "<th>Parameter</th>";
			data += "<th>CoE Index</th>";
			data += "<th>SubIndex</th>";
			data += "<th>Class</th>";
			data += "<th>Member</th>";
			data += "<th>Instance</th>";
			data += "<th>New Value</th>";
			data += "<th>Reference Value</th>";
			data += "</tr>";data += "</font>";
			
			
			DocFile.WriteLine(data);
			
			// Calls ToString on every cell, so each of the nine cells must be non-null;
			// DisplayDifferences fills all nine for every row it adds.
			foreach (DataGridViewRow row in Grid.Rows)
			{
				data  = "<tr>";
				data += "<td>" + row.Cells[0].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[1].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[2].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[3].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[4].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[5].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[6].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[7].Value.ToString() + "</td>";
				data += "<td>" + row.Cells[8].Value.ToString() + "</td>";
				data += "</tr>";
				DocFile.WriteLine(data);
			}
			DocFile.WriteLine(@"</table>");
			DocFile.WriteLine(@"</body>");
			DocFile.WriteLine(@"</html>");
			DocFile.Close();
			
		}

		/// <summary>
		/// Together with BeforeSelect, this keeps highlight colors on only the currently selected
		/// node: the outgoing node is reset to white and window text, and the new node is painted.
		/// </summary>
		private void NewFileTree_AfterSelect(object sender, EventArgs e)
		{
			NewFileTree.SelectedNode.BackColor = SystemColors.Highlight;
			NewFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
		}

		private void NewFileTree_BeforeSelect(object sender, EventArgs e)
		{
			if(NewFileTree.SelectedNode != null)
			{
				NewFileTree.SelectedNode.BackColor = Color.White;
				NewFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
			}
		}

		private void ReferenceFileTree_AfterSelect(object sender, EventArgs e)
		{
			ReferenceFileTree.SelectedNode.BackColor = SystemColors.Highlight;
			ReferenceFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
		}

		private void ReferenceFileTree_BeforeSelect(object sender, EventArgs e)
		{
			if(ReferenceFileTree.SelectedNode != null)
			{
				ReferenceFileTree.SelectedNode.BackColor = System.Drawing.Color.White;
				ReferenceFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
			}
		}

		/// <summary>
		/// Clears the tree and recreates the root folder if it is missing. The root node is tagged
		/// with its DirectoryInfo. Subfolder nodes are added before the root's own files, so
		/// folders come first.
		/// </summary>
		private void PopulateTreeView(TreeView Tree)
		{
			if(Tree == null) return;

			Tree.Nodes.Clear();

			if (!System.IO.Directory.Exists(CurrentDirRootName))
			{
				System.IO.Directory.CreateDirectory(CurrentDirRootName);
			}

			TreeNode ParentNode;
			DirectoryInfo DirectorySelected = new DirectoryInfo(CurrentDirRootName);
			if (DirectorySelected.Exists)
			{
				ParentNode = new TreeNode(DirectorySelected.Name);
				ParentNode.Tag = DirectorySelected;
				GetSubDirectories(DirectorySelected.GetDirectories(), ParentNode);
				Tree.Nodes.Add(ParentNode);
				BuildFilesInDirectory(ParentNode, DirectorySelected);
			}

		}	// PopulateTreeView

		/// <summary>
		/// Recurses depth first. Each folder node is built with all of its subfolders before it is
		/// attached, and its files are added after its subfolders. Folders use image index 0 and
		/// files use image index 1.
		/// </summary>
		private void GetSubDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo)
		{ 
			TreeNode Node;
			DirectoryInfo[] SubSubDir;
			DirectoryInfo SubDirNode;

			foreach(DirectoryInfo SubDirInfo in subDirs)
			{
				SubDirNode = SubDirInfo;
				Node = new TreeNode(SubDirNode.Name , 0, 0);
				Node.Tag = SubDirNode;
				Node.ImageKey = "folder";
				SubSubDir = SubDirNode.GetDirectories();
				if (SubSubDir.Length != 0)
				{ 
					GetSubDirectories(SubSubDir, Node);
				}
				nodeToAddTo.Nodes.Add(Node);
				BuildFilesInDirectory(Node, SubDirInfo);
			}
		}	// GetSubDirectories

		private void BuildFilesInDirectory(TreeNode DirectoryNode, DirectoryInfo nodeDirInfo)
		{
			TreeNode Node;
			FileInfo fileInfo;
			
			foreach(FileInfo file in nodeDirInfo.GetFiles())
			{
				fileInfo = file;
				Node = new TreeNode(fileInfo.Name, 1, 1);
				// Compare reads this full path to load the file. File nodes get no Tag.
				Node.ToolTipText = fileInfo.FullName;
				DirectoryNode.Nodes.Add(Node);
			}
		}	// BuildFilesInDirectory
	}
}
