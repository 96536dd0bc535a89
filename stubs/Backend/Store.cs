// Stand-in for the product's backend (part of stubs/Backend): the in-memory store of what the programs send.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace CyvaTro.Backend.Stub;

/// <summary>
/// Named collections of JSON documents and byte blobs, filled by the calls the programs make
/// (and by the /stub seeding routes), and read back to answer them.
/// </summary>
public class Store
{
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, JsonNode?>> _documents = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, byte[]> _blobs = new(StringComparer.OrdinalIgnoreCase);

    public static readonly JsonNodeOptions NodeOptions = new() { PropertyNameCaseInsensitive = true };

    private ConcurrentDictionary<string, JsonNode?> Collection(string name) =>
        _documents.GetOrAdd(name, _ => new ConcurrentDictionary<string, JsonNode?>(StringComparer.OrdinalIgnoreCase));

    public void Put(string collection, string key, JsonNode? document) => Collection(collection)[key] = document;

    public JsonNode? Get(string collection, string key) => Collection(collection).TryGetValue(key, out var node) ? node : null;

    public bool Remove(string collection, string key) => Collection(collection).TryRemove(key, out _);

    public string Add(string collection, JsonNode? document)
    {
        var key = Guid.NewGuid().ToString();
        Put(collection, key, document);
        return key;
    }

    public IReadOnlyDictionary<string, JsonNode?> All(string collection) => Collection(collection);

    public void PutBlob(string collection, string key, byte[] data) => _blobs[collection + "/" + key] = data;

    public byte[]? GetBlob(string collection, string key) => _blobs.TryGetValue(collection + "/" + key, out var data) ? data : null;

    public IEnumerable<string> BlobKeys(string collection) =>
        _blobs.Keys.Where(x => x.StartsWith(collection + "/", StringComparison.OrdinalIgnoreCase)).Select(x => x[(collection.Length + 1)..]);
}
