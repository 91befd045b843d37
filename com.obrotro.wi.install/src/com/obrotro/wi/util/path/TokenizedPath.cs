namespace com.obrotro.wi.util.path
{
	/// <summary>
	/// A relative path held as its names, e.g. "Sites/Web" as {"Sites", "Web"}. Empty names are
	/// dropped, so leading, trailing and doubled separators do not matter. Immutable.
	/// </summary>
	public class TokenizedPath
	{
		private readonly System.String[] tokens;
		private readonly char separator;

		/// <summary>
		/// The blank path.
		/// </summary>
		public TokenizedPath(char separator)
		{
			this.tokens = new System.String[0];
			this.separator = separator;
		}

		public TokenizedPath(TokenizedPath path)
		{
			this.tokens = (System.String[]) path.tokens.Clone();
			this.separator = path.separator;
		}

		private TokenizedPath(System.String[] tokens, char separator)
		{
			this.tokens = tokens;
			this.separator = separator;
		}

		/// <summary>
		/// Splits pathStr at the separator. With resolveDots, "." names are dropped and ".."
		/// removes the name before it; a ".." with nothing before it throws.
		/// </summary>
		public TokenizedPath(System.String pathStr, char separator, bool resolveDots) : this(split(new System.String[0], pathStr, separator, resolveDots), separator)
		{
		}

		/// <summary>
		/// The descendant path (relative, separated as the parent) below the parent.
		/// </summary>
		public TokenizedPath(TokenizedPath parent, System.String descendant, bool resolveDots) : this(split(parent.tokens, descendant, parent.separator, resolveDots), parent.separator)
		{
		}

		private static System.String[] split(System.String[] start, System.String pathStr, char separator, bool resolveDots)
		{
			System.Collections.Generic.List<System.String> names = new System.Collections.Generic.List<System.String>(start);
			foreach (System.String name in pathStr.Split(separator))
			{
				if (name.Length == 0 || (resolveDots && name == "."))
					continue;
				if (resolveDots && name == "..")
				{
					if (names.Count == 0)
						throw new InvalidPathException(pathStr);
					names.RemoveAt(names.Count - 1);
					continue;
				}
				names.Add(name);
			}
			return names.ToArray();
		}

		public virtual bool isBlank()
		{
			return tokens.Length == 0;
		}

		/// <summary>
		/// Only a path of two or more names has a parent path; one name's parent is the blank path.
		/// </summary>
		public virtual bool hasParent()
		{
			return tokens.Length > 1;
		}

		public virtual TokenizedPath getParent()
		{
			if (!hasParent())
				throw new System.InvalidOperationException("No parent path");
			System.String[] parent = new System.String[tokens.Length - 1];
			System.Array.Copy(tokens, parent, parent.Length);
			return new TokenizedPath(parent, separator);
		}

		public virtual System.String getLeafName()
		{
			return tokens.Length == 0 ? null : tokens[tokens.Length - 1];
		}

		/// <summary>
		/// When one of the two paths lies within the other (names compared ignoring case), the
		/// names that lead from the shorter to the longer; null when neither contains the other.
		/// Equal paths give the blank path.
		/// </summary>
		public virtual TokenizedPath getAncestry(TokenizedPath other)
		{
			TokenizedPath shorter = tokens.Length <= other.tokens.Length ? this : other;
			TokenizedPath longer = shorter == this ? other : this;
			for (int i = 0; i < shorter.tokens.Length; i++)
			{
				if (!System.String.Equals(shorter.tokens[i], longer.tokens[i], System.StringComparison.OrdinalIgnoreCase))
					return null;
			}
			System.String[] rest = new System.String[longer.tokens.Length - shorter.tokens.Length];
			System.Array.Copy(longer.tokens, shorter.tokens.Length, rest, 0, rest.Length);
			return new TokenizedPath(rest, separator);
		}

		public override System.String ToString()
		{
			return System.String.Join(separator.ToString(), tokens);
		}
	}
}
