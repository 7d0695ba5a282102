/*
 * Holds the data behind the option picker. Option sets group checkable options, and
 * CheckableOptions flattens all the sets so callers can ask for every option, the checked ones, or
 * whether any option is marked default.
 */
using System.Collections.Generic;
using System.Linq;
using SyreVan.Deployment.Model;

namespace SyreVan.Deployment.Client.Model.Extended
{
    /// <summary>An inventory option as offered: its download size and whether it is chosen.</summary>
    public class CheckableOption
    {
        public Option Option { get; set; }
        public long Size { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// A titled group of options. Options starts as an empty list rather than null.
    /// </summary>
    public class CheckableOptionSet
    {
        public string Text { get; set; }
        public List<CheckableOption> Options { get; set; } = new List<CheckableOption>();
    }

    /// <summary>The option sets offered to the user.</summary>
    public class CheckableOptions
    {
        public List<CheckableOptionSet> OptionSets { get; set; } = new List<CheckableOptionSet>();
        public long DefaultOptionsSize { get; set; }
        public long AllOptionsSize { get; set; }

        /// <summary>
        /// These are evaluated on each read, so a change to IsChecked shows up in SelectedOptions
        /// at once without rebuilding anything.
        /// </summary>
        public IEnumerable<CheckableOption> AllOptions => OptionSets.SelectMany(s => s.Options);
        public IEnumerable<CheckableOption> SelectedOptions => AllOptions.Where(o => o.IsChecked);
        public bool HasDefaults => AllOptions.Any(o => o.Option.IsDefault);
    }
}
