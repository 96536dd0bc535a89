using System;
using System.IO;
using System.Text;

namespace CyvaTro.Lite.Helpers;

public static class FileHelpers
{
    /// <summary>
    /// Reads a text or markdown file; the path is taken from the program's folder ("/Assets/X" too), and ".md" is
    /// added to a name without extension.
    /// </summary>
    public static string ReadMarkdownFile(string path)
    {
        // A leading slash makes the path rooted, and Path.Combine would then drop the program's
        // folder.
        path = path.TrimStart('/', '\\');
        // Example: "Assets/Terms" reads "Terms.md", and "Assets/Terms.txt" is read as is. A
        // missing file throws.
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, Path.HasExtension(path) ? path : path + ".md"));
    }

    /// <summary>
    /// The help of a step's control: the file "Help\{Name}Control.md" in the program's folder, else the texts
    /// "Help_{Name}Control_Text_1", "_2"... of the resources ({Name} is the view model's name less "StepViewModel").
    /// </summary>
    public static string ReadControlHelpFile(Type controlType)
    {
        var name = controlType.Name.Replace("StepViewModel", string.Empty) + "Control";

        var path = Path.Combine(AppContext.BaseDirectory, "Help", name + ".md");
        if (File.Exists(path))
        {
            return File.ReadAllText(path);
        }

        var help = new StringBuilder();
        // Reads _1, _2 and so on until the first missing text, so a gap ends the help.
        for (var i = 1; Properties.Resources.ResourceManager.GetString($"Help_{name}_Text_{i}", Properties.Resources.Culture) is { } text; i++)
        {
            help.AppendLine(text).AppendLine();
        }

        // Null when neither the file nor any resource text exists.
        return help.Length > 0 ? help.ToString() : null;
    }
}
