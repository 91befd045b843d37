namespace com.obrotro.wi.util
{
	/// <summary>
	/// A dotted version number such as 5.3.0.34, compared component by component.
	/// </summary>
	public class VersionNumber : System.IComparable
	{
		private readonly int[] components;

		public VersionNumber(int[] components)
		{
			this.components = (int[]) components.Clone();
		}

		public VersionNumber(int major, int minor) : this(new int[] { major, minor })
		{
		}

		/// <summary>
		/// Parses "a.b.c..."; a part that is not a number throws FormatException.
		/// </summary>
		public VersionNumber(System.String version) : this(parse(version))
		{
		}

		/// <summary>
		/// Keeps the first count components, padding with zeros: ("5.3.0.34", 3) gives 5.3.0.
		/// </summary>
		public VersionNumber(System.String version, int count)
		{
			int[] parsed = parse(version);
			components = new int[count];
			System.Array.Copy(parsed, components, System.Math.Min(count, parsed.Length));
		}

		private static int[] parse(System.String version)
		{
			System.String[] parts = version.Trim().Split('.');
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				result[i] = System.Int32.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			return result;
		}

		public virtual int getComponentCount()
		{
			return components.Length;
		}

		public virtual int getComponent(int index)
		{
			return components[index];
		}

		/// <summary>
		/// Missing components count as zero, so 5.3 equals 5.3.0.
		/// </summary>
		public virtual int compareTo(VersionNumber other)
		{
			int count = System.Math.Max(components.Length, other.components.Length);
			for (int i = 0; i < count; i++)
			{
				int mine = i < components.Length ? components[i] : 0;
				int theirs = i < other.components.Length ? other.components[i] : 0;
				if (mine != theirs)
					return mine < theirs ? -1 : 1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			return compareTo((VersionNumber) obj);
		}

		public override bool Equals(object obj)
		{
			return obj is VersionNumber && compareTo((VersionNumber) obj) == 0;
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public override System.String ToString()
		{
			return System.String.Join(".", System.Array.ConvertAll(components, c => c.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		}
	}
}
