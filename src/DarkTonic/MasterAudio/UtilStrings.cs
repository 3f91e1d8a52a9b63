/*
 * Helpers that trim text, with null or empty giving an empty string, and that escape ampersands
 * and quotes as XML entities.
 */
using System;

namespace DarkTonic.MasterAudio {
    public static class UtilStrings {
        public static String TrimSpace(String untrimmed) {
            if (String.IsNullOrEmpty(untrimmed)) {
                return String.Empty;
            }

            return untrimmed.Trim();
        }

		public static String ReplaceUnsafeChars(String source) {
			// Ampersands must be replaced first, or the & inside the entities added next would be
			// escaped again.
			source = source.Replace("&", "&amp;");
			source = source.Replace("'", "&apos;");
			source = source.Replace("\"", "&quot;");

			return source;
		}
    }
}
