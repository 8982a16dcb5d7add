using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Talvevan.Tests
{
  /// <summary>
  /// What a user does on the window: show a control's page, click a button on it, answer a
  /// message box or a file dialog, choose a parameter in the parameter selector.
  /// </summary>
  public static class WindowActions
  {
    /// <summary>
    /// Brings the control's tab pages to the front, as the user does before using it.
    /// </summary>
    public static T Shown<T>(Form1 form, string name) where T : Control
    {
      T control = MainWindow.Find<T>(form, name);
      for (Control c = control; c != null; c = c.Parent)
        if (c is TabPage)
          ((TabControl)c.Parent).SelectedTab = (TabPage)c;
      return control;
    }

    /// <summary>
    /// Shows the pages that hold the button, then clicks it (a button on a hidden page ignores
    /// the click).
    /// </summary>
    public static void Click(Form1 form, string buttonName)
    {
      Shown<Button>(form, buttonName).PerformClick();
    }

    public static ToolStripMenuItem MenuItem(Form1 form, string name)
    {
      return form.MainMenuStrip.Items.Cast<ToolStripItem>().OfType<ToolStripMenuItem>()
        .SelectMany(i => new[] { i }.Concat(i.DropDownItems.OfType<ToolStripMenuItem>()))
        .Single(i => i.Name == name);
    }

    /// <summary>
    /// Answers the next message box with the given button, once it is shown.
    /// </summary>
    public static void AnswerMessageBox(DialogResult answer)
    {
      Timer timer = new Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
        if (box == null)
          return;
        timer.Stop();
        Controls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == answer.ToString()).PerformClick();
      };
      timer.Start();
    }

    /// <summary>
    /// Answers the next file dialog with the file, as the user picks it.
    /// </summary>
    public static void AnswerFileDialog(string file)
    {
      // Mono's dialog opens in the folder it last used, or else on the desktop, and warns in a box
      // of its own where that folder is missing (a new machine has no desktop folder).
      Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
      Timer timer = new Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
        if (dialog == null)
          return;
        timer.Dispose();
        object owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        ((ComboBox)field("fileNameComboBox")).Text = file;
        ((Button)field("openSaveButton")).PerformClick();
      };
      timer.Start();
    }

    /// <summary>
    /// Opens the parameter selector with the button and double-clicks the device's parameter.
    /// </summary>
    public static void ChooseParameter(Form1 form, string buttonName, string model, string parameter)
    {
      Click(form, buttonName);
      ParamSelectorForm selector = Application.OpenForms.OfType<ParamSelectorForm>().Last();
      TreeNode node = MainWindow.Nodes(((TreeView)selector.Controls[0]).Nodes)
        .First(n => n.Parent != null && n.Parent.Text == model && n.Text.StartsWith(parameter + " ("));
      typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
    }

    private static IEnumerable<Control> Controls(Control parent)
    {
      return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
  }
}
