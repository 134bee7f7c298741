// Stand-in for FFImageLoading: turns base64 text or a data url into the image bytes.
using System;

namespace FFImageLoading.Helpers
{
    public static class Base64Data
    {
        // "data:image/png;base64,AAAA" and plain "AAAA" both give the decoded bytes.
        public static byte[] Decode(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            var text = data.Trim();
            if (text.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
            {
                var comma = text.IndexOf(',');
                if (comma < 0)
                {
                    throw new FormatException("A data url needs a comma before its data.");
                }
                text = text.Substring(comma + 1);
            }
            return Convert.FromBase64String(text);
        }
    }
}
