/*
 * Builds a fixed-layout window in code, keeps a list of picked files, and on each button click
 * turns the current control values into fresh settings or options objects, then hands every listed
 * file in order to a renamer or tool runner. The files list is the only state the handlers share,
 * and the list box is just a redraw of it. Both loops stop at the first failing file and report it
 * in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Main window: the files the user picks, the rename choices and the external tool. FileRenamer
/// and ExternalToolRunner are made when their button is pressed, not at start-up.
/// </summary>
public sealed class MainForm : Form
{
    /// <summary>
    /// Holds the picked files in the order they were added; a path picked twice is stored twice.
    /// </summary>
    List<FileInfo> files;

    ListBox fileList;

    TextBox affixText;

    ComboBox affixMode;

    ComboBox caseMode;

    ComboBox extensionMode;

    CheckBox replaceUnderscores;

    TextBox settingsAffix;

    TextBox toolProgram;

    TextBox toolPath;

    public MainForm()
    {
        files = new List<FileInfo>();
        Text = "MultiFileManager";
        ClientSize = new Size(560, 470);
        fileList = new ListBox();
        fileList.Name = "fileList";
        fileList.Bounds = new Rectangle(10, 10, 540, 150);
        Controls.Add(fileList);
        AddButton("addButton", "Add files...", 170, OnAddFiles);
        // Rows are 30 pixels apart from 205 down, and each label sits 3 pixels below its control's
        // top so the text lines up.
        affixText = (TextBox)AddRow("Affix text", new TextBox(), 205);
        // The first item of each list sets no options object for that step.
        affixMode = AddChoice("Affix mode", 235, "None", AffixMode.KeepFrom, AffixMode.KeepUntil, AffixMode.Remove);
        caseMode = AddChoice("Case", 265, "Unchanged", CaseMode.Title, CaseMode.Upper, CaseMode.Lower);
        extensionMode = AddChoice("Extension", 295, "Unchanged", ExtensionMode.Lower, ExtensionMode.Remove);
        replaceUnderscores = (CheckBox)AddRow(string.Empty, new CheckBox(), 325);
        replaceUnderscores.Text = "Replace underscores";
        settingsAffix = (TextBox)AddRow("Added affix", new TextBox(), 355);
        // Setting Left after AddButton moves the button from x 10 to 450, past the row control
        // that ends at 435, so it shares the row at top 355.
        AddButton("renameButton", "Rename", 355, OnRename).Left = 450;
        toolProgram = (TextBox)AddRow("Program", new TextBox(), 400);
        toolPath = (TextBox)AddRow("Tool path", new TextBox(), 430);
        AddButton("runButton", "Run tool", 430, OnRunTool).Left = 450;
    }

    Button AddButton(string name, string text, int top, EventHandler click)
    {
        Button button = new Button();
        button.Name = name;
        button.Text = text;
        button.Bounds = new Rectangle(10, top, 100, 25);
        button.Click += click;
        Controls.Add(button);
        return button;
    }

    Control AddRow(string text, Control control, int top)
    {
        Label label = new Label();
        label.Text = text;
        label.Bounds = new Rectangle(10, top + 3, 100, 20);
        control.Bounds = new Rectangle(115, top, 320, 22);
        Controls.Add(label);
        Controls.Add(control);
        return control;
    }

    /// <summary>
    /// DropDownList stops typed text, so SelectedItem is always one of the given items, and index 0
    /// starts each list on its leading string item.
    /// </summary>
    ComboBox AddChoice(string text, int top, params object[] items)
    {
        ComboBox choice = (ComboBox)AddRow(text, new ComboBox(), top);
        choice.DropDownStyle = ComboBoxStyle.DropDownList;
        choice.Items.AddRange(items);
        choice.SelectedIndex = 0;
        return choice;
    }

    /// <summary>
    /// Rebuilds the whole list box from files, so it also shows any new FullName a FileInfo holds
    /// after renaming.
    /// </summary>
    void ShowFiles()
    {
        fileList.Items.Clear();
        foreach (FileInfo file in files)
        {
            fileList.Items.Add(file.FullName);
        }
    }

    void OnAddFiles(object sender, EventArgs e)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Multiselect = true;
            bool picked = dialog.ShowDialog(this) == DialogResult.OK;
            // On cancel nothing is added and the list is not redrawn.
            if (picked)
            {
                foreach (string fileName in dialog.FileNames)
                {
                    files.Add(new FileInfo(fileName));
                }

                ShowFiles();
            }
        }
    }

    /// <summary>
    /// Settings are built fresh from the controls on every click, so earlier choices never carry
    /// over.
    /// </summary>
    void OnRename(object sender, EventArgs e)
    {
        RenameSettings settings = new RenameSettings();
        settings.SetAffix(settingsAffix.Text);
        settings.SetReplaceUnderscores(replaceUnderscores.Checked);
        // Only an enum value passes this test: choosing KeepFrom gives options carrying the affix
        // text, while choosing None sets no affix options.
        bool hasAffixMode = affixMode.SelectedItem is AffixMode;
        if (hasAffixMode)
        {
            AffixOptions affixOptions = new AffixOptions();
            affixOptions.Affix(affixText.Text);
            affixOptions.AffixMode((AffixMode)affixMode.SelectedItem);
            settings.SetAffixOptions(affixOptions);
        }

        bool hasCaseMode = caseMode.SelectedItem is CaseMode;
        if (hasCaseMode)
        {
            CaseOptions caseOptions = new CaseOptions();
            caseOptions.Mode((CaseMode)caseMode.SelectedItem);
            settings.SetCaseOptions(caseOptions);
        }

        bool hasExtensionMode = extensionMode.SelectedItem is ExtensionMode;
        if (hasExtensionMode)
        {
            ExtensionOptions extensionOptions = new ExtensionOptions();
            extensionOptions.Mode((ExtensionMode)extensionMode.SelectedItem);
            settings.SetExtensionOptions(extensionOptions);
        }

        FileRenamer renamer = new FileRenamer();
        // One try covers the whole loop, so the first failing file ends the run and later files
        // are not tried.
        try
        {
            foreach (FileInfo file in files)
            {
                renamer.Rename(file, settings);
            }
        }
        catch (IOException)
        {
            // MoveTo throws when the target name is taken. The files renamed so far keep their
            // new names.
            MessageBox.Show(this, ErrorMessages.Message());
        }

        // Runs after the catch too, so the list shows the state after a partial run.
        ShowFiles();
    }

    void OnRunTool(object sender, EventArgs e)
    {
        RenameOptions options = new RenameOptions();
        options.ToolPath(toolPath.Text);
        // The program text is passed as typed; a bad path only shows up as the Win32Exception
        // below.
        ExternalToolRunner runner = new ExternalToolRunner(toolProgram.Text);
        try
        {
            // Run waits for the tool to exit, so the files are handled one after the other.
            foreach (FileInfo file in files)
            {
                runner.Run(file, options);
            }
        }
        catch (Win32Exception)
        {
            // Process.Start throws when the program can't be started.
            MessageBox.Show(this, ErrorMessages.Message());
        }
    }
}
