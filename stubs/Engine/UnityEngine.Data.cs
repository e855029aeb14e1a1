// Stand-in for Unity's data services (UnityEngine): PlayerPrefs in a file, JsonUtility through
// Newtonsoft.Json, Resources from the folder beside the binary, textures as PNG files, and WWW as a
// real HTTP request to the server named by the setting WWW_SERVER.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {

	/// Kept in the file named by the setting PLAYER_PREFS (default playerprefs.json in the working folder).
	public static class PlayerPrefs {
		private static Dictionary<string, string> data;

		private static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYER_PREFS");
				return string.IsNullOrEmpty(path) ? "playerprefs.json" : path;
			}
		}

		private static Dictionary<string, string> Data {
			get {
				if (data == null) {
					data = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return data;
			}
		}

		internal static void Reload() {
			data = null;
		}

		private static void Save() {
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data));
		}

		public static void SetString(string key, string value) {
			// Each change rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or quitting.
			Data[key] = value;
			Save();
		}

		public static string GetString(string key) {
			return Data.TryGetValue(key, out string value) ? value : string.Empty;
		}

		public static bool HasKey(string key) {
			return Data.ContainsKey(key);
		}

		public static void DeleteAll() {
			Data.Clear();
			Save();
		}
	}

	/// Public instance fields only; fields holding engine objects are skipped; unknown members ignored.
	public static class JsonUtility {
		private class FieldsResolver : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers(Type type) {
				return type.GetFields(BindingFlags.Public | BindingFlags.Instance)
					.Where(f => !typeof(Object).IsAssignableFrom(f.FieldType))
					.Cast<MemberInfo>().ToList();
			}
		}

		private static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new FieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public static string ToJson(object obj) {
			return JsonConvert.SerializeObject(obj, settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite) {
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".json", ".txt", ".xml" }) {
				if (File.Exists(file + ext)) {
					return new TextAsset { name = path, text = File.ReadAllText(file + ext) };
				}
			}
			if (File.Exists(file + ".png")) {
				Texture2D tex = new Texture2D(0, 0) { name = path };
				tex.LoadImage(File.ReadAllBytes(file + ".png"));
				return tex;
			}
			if (File.Exists(file + ".prefab")) {
				return Runtime.Parse(file + ".prefab")[0];
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}
	}

	public enum TextureFormat {
		RGB24 = 3,
		DXT1 = 10
	}

	public class Texture2D : Object {
		public int width;
		public int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// The format and mipChain are ignored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) {
		}

		/// The stand-in renders nothing: what is read is a blank image of the texture's size.
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		/// Takes the size from the PNG's header.
		internal bool LoadImage(byte[] png) {
			// Any data of 24 bytes or more gives a size, with no check that it is a PNG and no
			// pixels decoded, where Unity's LoadImage returns false for data it cannot read.
			if (png == null || png.Length < 24) {
				return false;
			}
			width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
			height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
			return true;
		}

		/// A valid PNG of the texture's size, all black.
		public byte[] EncodeToPNG() {
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) {
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void BigEndian(byte[] buf, int at, int value) {
			buf[at] = (byte)(value >> 24);
			buf[at + 1] = (byte)(value >> 16);
			buf[at + 2] = (byte)(value >> 8);
			buf[at + 3] = (byte)value;
		}

		private static void Chunk(Stream s, string type, byte[] body) {
			byte[] head = new byte[8];
			BigEndian(head, 0, body.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(head, 4);
			s.Write(head);
			s.Write(body);
			uint crc = 0xffffffff;
			foreach (byte b in head.Skip(4).Concat(body)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			s.Write(tail);
		}
	}

	public class Sprite : Object {
		public Texture2D texture;

		/// <summary>
		/// The rect and pivot are ignored.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) {
			files.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
		}

		internal HttpContent Content() {
			if (files.Count == 0) {
				return new FormUrlEncodedContent(fields);
			}
			MultipartFormDataContent multi = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in fields) {
				multi.Add(new StringContent(f.Value), f.Key);
			}
			foreach ((string name, byte[] data, string file, string mime) in files) {
				ByteArrayContent part = new ByteArrayContent(data ?? new byte[0]);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mime);
				multi.Add(part, name, file);
			}
			return multi;
		}
	}

	/// Sends its request when it is made, to WWW_SERVER (default http://127.0.0.1:8765) with the
	/// URL's own path and query, so the game's fixed hosts reach the server stand-in on this machine.
	/// As in Unity, it has no time-out of its own.
	public class WWW {
		private static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		internal Task task;
		internal System.Diagnostics.Stopwatch age = System.Diagnostics.Stopwatch.StartNew();
		public string error;
		public byte[] bytes = new byte[0];
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			string server = Environment.GetEnvironmentVariable("WWW_SERVER");
			if (string.IsNullOrEmpty(server)) {
				server = "http://127.0.0.1:8765";
			}
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, server.TrimEnd('/') + new Uri(url).PathAndQuery);
			if (form != null) {
				request.Content = form.Content();
			}
			task = Task.Run(async () => {
				try {
					HttpResponseMessage response = await client.SendAsync(request);
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (HttpRequestException e) {
					error = e.Message;
				}
			});
		}

		/// <summary>
		/// Only the image size is taken from the response, where Unity decodes the pixels too.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) {
			tex.LoadImage(bytes);
		}
	}
}
