using System;

/// <summary>
/// Version.
/// Improved simple Version reader and parser.
/// 
/// Supports 4 standard versions.
/// But also americanicious 3-digit versions :)
/// 
/// Version (2, 5) = 2.5.0.0
/// 
/// Version ("4, 7, 2") = 4.7.2
/// Version ("4.7.2") = 4.7.2
/// </summary>
public struct Version {
	
	public readonly int major, minor, build, revision;
	private static char[] separators = new char[] { '.', ',', 'f' }; // yeah, 'f' for the lolz)
	
	/// Supports any format of getting 2.5 testBuild 2.4.8.2 x.y.z.w
	public Version (string versionString) : this (Array.ConvertAll(versionString.Split(separators), str => int.Parse(str))) {
	}
	
	private static Converter<string, int> ub;
	
	/// <summary>
	/// Missing parts become 0 and anything past four parts is ignored, e.g. (2, 5) is 2.5.0.0.
	/// </summary>
	public Version (params int[] version) {
		int l = version.Length;
		
		major = (l >= 1) ? version[0] : 0;
		minor = (l >= 2) ? version[1] : 0;
		build = (l >= 3) ? version[2] : 0;
		revision = (l >= 4) ? version[3] : 0;
	}
	
	public bool NewerThen (int major) {
		return this.major > major;
	}
	
	public bool NewerThen (int major, int minor) {
		// A lower part only decides when every higher part matches, so 2.5 is newer than 2.4.9
		// even though 9 > 5.
		return NewerThen(major) || (Equals(major) && this.minor > minor);
	}
	
	public bool NewerThen (int major, int minor, int build) {
		return NewerThen(major, minor) || (Equals(major, minor) && this.build > build);
	}
	
	public bool NewerThen (int major, int minor, int build, int revision) {
		return NewerThen(major, minor, build) || (Equals(major, minor, build) && this.revision > revision);
	}
	
	public bool NewerThen (Version v) {
		return NewerThen(v.major, v.minor, v.build, v.revision);
	}
	
	public bool OlderThen (int major) {
		return this.major < major;
	}
	
	public bool OlderThen (int major, int minor) {
		return OlderThen(major) || (Equals(major) && this.minor < minor);
	}
	
	public bool OlderThen (int major, int minor, int build) {
		return OlderThen(major, minor) || (Equals(major, minor) && this.build < build);
	}
	
	public bool OlderThen (int major, int minor, int build, int revision) {
		return OlderThen(major, minor, build) || (Equals(major, minor, build) && this.revision < revision);
	}
	
	public bool OlderThen (Version v) {
		return OlderThen(v.major, v.minor, v.build, v.revision);
	}
	
	public bool Equals (int major) {
		return this.major == major;
	}
	
	public bool Equals (int major, int minor) {
		return Equals(major) && this.minor == minor;
	}
	
	public bool Equals (int major, int minor, int build) {
		return Equals(major, minor) && this.build == build;
	}
	
	public bool Equals (int major, int minor, int build, int revision) {
		return Equals(major, minor, build) && this.revision == revision;
	}
	
	public bool Equals (Version v) {
		return major == v.major && minor == v.minor && build == v.build && revision == v.revision;
	}
	
	public override bool Equals (object obj) {
		return obj is Version && Equals((Version)obj);
	}
	
	public override int GetHashCode () {
		// Equal versions always hash equal. Swapped parts such as 1.2 and 2.1 also collide,
		// because XOR ignores order.
		return typeof(Version).GetHashCode() ^ major ^ minor ^ build ^ revision;
	}
	
	public override string ToString () {
		return string.Format("Version ({0}.{1}.{2}.{3})", major, minor, build, revision);
	}
	
	public static bool operator == (Version a, Version b) {
		if (ReferenceEquals(a,b)) {
			return true;
		}
		if ((object)a == null || (object)b == null) {
			return false;
		}
		// Equality compares all four parts, so 2.5 equals 2.5.0.0.
		return a.Equals(b);
	}
	
	public static bool operator != (Version a, Version b) {
		return !(a == b); 
    }
	
	public static bool operator < (Version a, Version b) {
		return a.OlderThen(b);
	}

	public static bool operator <= (Version a, Version b) {
		// Combines the strict four-part comparison with part-wise equality.
		return a < b || a == b;
	}

	public static bool operator > (Version a, Version b) {
		return a.NewerThen(b);
	}
	
	public static bool operator >= (Version a, Version b) {
		return a > b || a == b;
	}
}
