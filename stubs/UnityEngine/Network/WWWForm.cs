// Stand-in for Unity's WWWForm (UnityEngine), written for ChibiTown's scripts.
using System;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		// The fields URL-encoded, as Unity posts a form without files.
		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
	}
}
