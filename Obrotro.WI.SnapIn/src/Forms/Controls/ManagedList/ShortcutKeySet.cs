namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
    /// <summary>
    /// Values for UseShortcutKeySet: which of the two sets of button captions (and so of access
    /// keys) a managed list shows. Two lists on one form use different sets.
    /// </summary>
    public static class ShortcutKeySet
    {
        /// <summary>Add, Edit, Remove: the first set.</summary>
        public const int KEYLIST_AER = 0;

        /// <summary>The alternative set, for a list that also moves items up and down.</summary>
        public const int KEYLIST_AERU = 1;

        /// <summary>The first list of a form.</summary>
        public const int Search = 0;

        /// <summary>The second list of a form.</summary>
        public const int Resources = 1;
    }
}
