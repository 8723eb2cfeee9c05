using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Helper
{
    /// <summary>
    /// One choice of a field's Options text.
    /// </summary>
    public class Options
    {
        public string Value { get; set; }
        public string Text { get; set; }
    }

    public class OptionItems
    {
        /// <summary>
        /// Splits a field's Options text into its choices, one a line; blank lines are skipped and
        /// each choice is its own value and text.
        /// </summary>
        public static IEnumerable<Options> CreatOptions(string options)
        {
            return options.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(o => o.Trim())
                .Where(o => o.Length > 0)
                .Select(o => new Options { Value = o, Text = o });
        }
    }
}
