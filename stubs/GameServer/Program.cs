// Stand-in for the game's server and its file servers: not a rebuild of them. It answers a GET with a
// file of its data folder and a POST with the canned reply of its ProtocolID (see DESIGN.md, "Network
// and the server stand-in").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Build(args).Run();
		}

		/// <summary>
		/// Builds the server from the command line: --urls http://127.0.0.1:PORT [--data DIR].
		/// </summary>
		public static WebApplication Build(string[] args)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
			string dataDir = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data");
			WebApplication app = builder.Build();

			app.MapGet("/{**path}", (string path) => AnswerFile(dataDir, path ?? ""));
			app.MapPost("/{**path}", (HttpRequest request) => AnswerProtocol(dataDir, request));
			return app;
		}

		private static IResult AnswerFile(string dataDir, string path)
		{
			string name = path.EndsWith(".cfg") ? "config.cfg" : path.Split('/').Last();
			string file = Path.Combine(dataDir, "files", name);
			if (name.Length == 0 || !File.Exists(file))
			{
				return Results.NotFound();
			}
			return Results.Bytes(File.ReadAllBytes(file), "application/octet-stream");
		}

		private static async Task<IResult> AnswerProtocol(string dataDir, HttpRequest request)
		{
			using StreamReader reader = new StreamReader(request.Body);
			JsonObject packet = JsonNode.Parse(await reader.ReadToEndAsync()) as JsonObject;
			string protocolID = packet?["ProtocolID"]?.ToString();
			string file = Path.Combine(dataDir, "protocols", protocolID + ".json");

			JsonObject reply;
			if (protocolID == null || !File.Exists(file))
			{
				reply = new JsonObject { ["ResCode"] = 99 };
			}
			else
			{
				reply = (JsonObject)JsonNode.Parse(File.ReadAllText(file));
				Fill(reply, packet);
				if (!reply.ContainsKey("ResCode"))
				{
					reply["ResCode"] = 0;
				}
			}
			return Results.Text(reply.ToJsonString(), "application/json");
		}

		/// <summary>
		/// Replaces every string value "$Name" below the node by the request's field Name.
		/// </summary>
		private static void Fill(JsonNode node, JsonObject packet)
		{
			if (node is JsonObject obj)
			{
				foreach (string key in obj.Select(pair => pair.Key).ToList())
				{
					if (IsField(obj[key], out string name))
					{
						obj[key] = packet[name]?.DeepClone();
					}
					else
					{
						Fill(obj[key], packet);
					}
				}
			}
			else if (node is JsonArray array)
			{
				for (int i = 0; i < array.Count; ++i)
				{
					if (IsField(array[i], out string name))
					{
						array[i] = packet[name]?.DeepClone();
					}
					else
					{
						Fill(array[i], packet);
					}
				}
			}
		}

		private static bool IsField(JsonNode node, out string name)
		{
			name = node is JsonValue value && value.TryGetValue(out string text) && text.StartsWith("$") ? text.Substring(1) : null;
			return name != null;
		}
	}
}
