/*
 * Maps country names to flag textures. Awake copies the serialized countries list into a
 * dictionary, which GetFlag and GetCountries read. OnDrawGizmos doubles as an editor tool driven
 * by the add and moveUSToFront flags, and it clears each flag after one use.
 */
using UnityEngine;

using System.Collections.Generic;

public class CountryLibrary : MonoBehaviour {
	[System.Serializable]
	public class Country {			
		public string name;
		public Texture2D flag;

		public Country(string name, Texture2D flag) {
			this.name = name;
			this.flag = flag;
		}
	}

	public List<Country> countries;
	public List<Texture2D> toAdd;
	public bool add;
	public bool moveUSToFront;
	
	Dictionary<string, Texture2D> countryLib = new Dictionary<string, Texture2D>();

	void Awake () {
		foreach(Country c in countries) {
			// Add throws on a repeated name, so every name in countries must be unique.
			countryLib.Add(c.name, c.flag);
		}
	}
	
	public Texture2D GetFlag(string country) {
		// Throws KeyNotFoundException for a name that isn't in the library.
		return countryLib[country];
	}

	public IEnumerable<KeyValuePair<string, Texture2D>> GetCountries() {
		return countryLib;
	}

	void OnDrawGizmos() {
		if(moveUSToFront) {
			Country c = countries.Find(delegate(Country obj) {
				return obj.name == "united_states";
			});

			countries.Remove(c);
			countries.Insert(0, c);
			moveUSToFront = false;
		}

		if(add) {
			foreach(Texture2D tex in toAdd) {
				// Takes the fourth underscore-separated part, so a texture named
				// flag_icon_64_United-Kingdom becomes united_kingdom.
				string newName = tex.name.Split('_')[3].ToLower().Replace('-','_');
				countries.Add(new Country(newName,tex));
				countries.Sort(delegate(Country x, Country y) {
					return x.name.CompareTo(y.name); });
			}
			add = false;
		}
	}
}
