// Stand-in for LitJSON (not served by the package registry): JsonMapper hands on to System.Text.Json,
// public fields included.
using System.Text.Json;

namespace LitJson
{
  public static class JsonMapper
  {
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static T ToObject<T>(string json)
    {
      return JsonSerializer.Deserialize<T>(json, options);
    }
  }
}
