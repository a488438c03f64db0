/*
 * Caches text corrections in process memory, keyed by the exact text they were made for, with a
 * single mutex guarding every access. GetValue and SetValue lock, read or replace one entry, and
 * unlock. InvalidateSpellingError finds the keys to drop while holding the lock, then removes each
 * one through SetValue.
 */
namespace SeamlessIE {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SeamlessIE.ginger;
    using NLog;

    /// <summary>
    /// A thread safe cache for text corrections.
    /// Correction are only cached in-process.
    /// </summary>
    static class CorrectionsCache {
        /// <summary>
        /// Every method pairs WaitOne with ReleaseMutex in a finally block, so an exception still
        /// releases the mutex.
        /// </summary>
        private static Mutex entries_mutex = new Mutex();
        private static Dictionary<String, TextCorrection> entries =
            new Dictionary<string, TextCorrection>();

        /// <param name="text">Lookup key</param>
        /// <returns>Null if not found</returns>
        public static TextCorrection GetValue(String text) {
            entries_mutex.WaitOne();
            try {
                TextCorrection result;
                entries.TryGetValue(text, out result);
                return result;
            }
            finally {
                entries_mutex.ReleaseMutex();
            }
        }

        public static void SetValue(String text, TextCorrection correction) {
            entries_mutex.WaitOne();
            try {
                // Dictionary.Add throws on an existing key, so the Remove makes SetValue a
                // replace. A null correction leaves the key removed.
                entries.Remove(text);
                if (correction != null) {
                    entries.Add(text, correction);
                }
            }
            finally {
                entries_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Remove every cache entry that contains the spelling/grammar error.
        /// Intended to be called after an ignore or addToDictionary event.
        /// </summary>
        public static void InvalidateSpellingError(String error) {
            Log.Main.Info("Enter, error='{0}'.", error);

            List<String> removed = new List<string>();

            entries_mutex.WaitOne();
            try {
                foreach (var entry in entries) {
                    // A key that doesn't contain the error text can't hold a matching mistake, so
                    // its corrections are not scanned.
                    if (!entry.Key.Contains(error)) {
                        continue;
                    }
                    foreach (ginger.Correction x in entry.Value.Corrections) {
                        if (x.MistakeText == error && x.CorrectionType == CorrectionType.Spelling) {
                            removed.Add(entry.Key);
                            // One matching spelling correction is enough, and the break keeps a
                            // key from being added twice.
                            break; // exit inner foreach
                        }
                    }
                }
            }
            finally {
                entries_mutex.ReleaseMutex();
            }

            // Removal waits until the enumeration is done, because changing the dictionary while
            // enumerating it throws.
            foreach (String key in removed) {
                SetValue(key, null);
            }
        }
    }
}
