/*
 * Ties each settings class to a JSON file named after its FileName in one shared folder. The
 * constructor reads that file and Save writes it. Load deserializes a fresh T and copies its
 * public read-write, non-indexed properties into this instance. Clone, Copy and ImportFile reuse
 * that same property copy.
 */
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace CyvaTro.Models;

/// <summary>
/// Settings kept as a JSON file, "%ProgramData%\CyvaTro\Settings\{FileName}.json"; loaded when created.
/// </summary>
[Serializable]
public abstract class SettingsBase<T> where T : SettingsBase<T>, new()
{
    /// <summary>
    /// Set only while Load runs on this thread, so the T that JsonSerializer builds skips reading
    /// the file in its own constructor.
    /// </summary>
    [ThreadStatic]
    private static bool _loading;

    public static string SettingsFolder { get; set; } =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CyvaTro", "Settings");

    protected SettingsBase()
    {
        if (!_loading && File.Exists(FilePath))
            Load(FilePath);
    }

    protected abstract string FileName { get; }

    private string FilePath => Path.Combine(SettingsFolder, FileName + ".json");

    private static IEnumerable<PropertyInfo> Properties =>
        typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0);

    public void Save()
    {
        Directory.CreateDirectory(SettingsFolder);
        File.WriteAllText(FilePath, JsonSerializer.Serialize((T)this, new JsonSerializerOptions { WriteIndented = true }));
    }

    public T Clone()
    {
        // The new instance reads the file in its constructor, but Copy then overwrites every
        // copied property with this instance's values.
        var clone = new T();
        clone.Copy((T)this);
        return clone;
    }

    public void Copy(T source)
    {
        foreach (var property in Properties)
            property.SetValue(this, property.GetValue(source));
    }

    public bool ImportFile()
    {
        var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Settings (*.json)|*.json" };
        if (dialog.ShowDialog() != true)
            return false;
        Load(dialog.FileName);
        // Saving straight after loading makes the imported file this type's own file, so later
        // instances start from it.
        Save();
        return true;
    }

    private void Load(string path)
    {
        _loading = true;
        try
        {
            Copy(JsonSerializer.Deserialize<T>(File.ReadAllText(path)));
        }
        finally
        {
            _loading = false;
        }
    }
}
