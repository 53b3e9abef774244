// Stand-in for Prime31's Json helper and logObject extension: encoding goes through System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public static class Json
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string jsonEncode( object obj )
		{
			return JsonSerializer.Serialize( obj, options );
		}
	}

	public static class LogObjectExtensions
	{
		public static void logObject( this object obj )
		{
			Debug.Log( Json.jsonEncode( obj ) );
		}
	}
}
