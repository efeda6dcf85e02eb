// Stand-in for the file path generator library (Dial.FilepathGenerator.GenerationPattern): builds
// file names from a pattern of fragments joined by a separator.
using System.Collections.Generic;
using System.Linq;
using Dial.FilepathGenerator.GenerationPattern.Enums;
using Dial.FilepathGenerator.GenerationPattern.RestrictionChecker;

namespace Dial.FilepathGenerator.GenerationPattern.Enums
{
    public enum SeparatorOptions
    {
        None,
        Underline,
        Hyphen,
        Space
    }

    /// <summary>The values a fragment of a file name can stand for.</summary>
    public enum DynamicPatternOptions
    {
        FixtureId,
        ProductName
    }
}

namespace Dial.FilepathGenerator.GenerationPattern.RestrictionChecker
{
    public static class FilenameRestrictionChecker
    {
        /// <summary>The characters Windows forbids in file names, plus those of the running system.</summary>
        private static readonly HashSet<char> InvalidCharacters =
            new HashSet<char>("<>:\"/\\|?*".Concat(System.IO.Path.GetInvalidFileNameChars()));

        /// <summary>
        /// Removes the characters not allowed in file names, and the dots and spaces Windows does not
        /// allow at the end.
        /// </summary>
        public static string RemoveInvalidCharacters(string filename)
        {
            return new string(filename.Where(c => !InvalidCharacters.Contains(c)).ToArray()).TrimEnd('.', ' ');
        }
    }
}

namespace Dial.FilepathGenerator.GenerationPattern
{
    /// <summary>One part of a file name, standing for a value such as the fixture id.</summary>
    public class PatternFragment
    {
        public PatternFragment(DynamicPatternOptions option)
        {
            Option = option;
        }

        public DynamicPatternOptions Option { get; }
    }

    public class FilenamePattern
    {
        public SeparatorOptions Separator { get; set; } = SeparatorOptions.Underline;

        /// <summary>The fragments, in the order they appear in the file name.</summary>
        public List<PatternFragment> PatternOptions { get; } = new List<PatternFragment>();

        /// <summary>
        /// Builds a file name without extension: the values of the fragments in pattern order,
        /// fragments without a value (missing or blank) left out, joined by the separator, with the
        /// characters not allowed in file names removed. Example: FixtureId "A/2" and ProductName
        /// "Spot 1" with Underline give "A2_Spot 1".
        /// </summary>
        public string Build(IDictionary<DynamicPatternOptions, string> values)
        {
            var parts = PatternOptions
                .Select(f => values.TryGetValue(f.Option, out var value) ? FilenameRestrictionChecker.RemoveInvalidCharacters(value ?? "").Trim() : "")
                .Where(p => p.Length > 0);
            return string.Join(GetSeparator(), parts);
        }

        private string GetSeparator()
        {
            switch (Separator)
            {
                case SeparatorOptions.Underline: return "_";
                case SeparatorOptions.Hyphen: return "-";
                case SeparatorOptions.Space: return " ";
                default: return "";
            }
        }
    }
}
