/*
 * Creates random employees. A salary factor is drawn between half the given level and the full
 * level. Three values scaled from it go to the Employee constructor, along with a name built from
 * the three name tables.
 */
using UnityEngine;

namespace LifeSim {
public class BusinessMethods {
	public static string[] firstNames = {
		"John",
		"Mary",
		"Sally",
		"Bob",
		"Mike",
		"Dave",
		"Lisa",
		"Linda",
		"Carol",
		"Matt",
		"Dan",
		"Sandra",
		"Brad",
		"Chuck",
		"Phil",
		"Ryan",
		"Jerome",
		"Andrea",
		"Rachel",
		"Zoe",
		};
	/// <summary>
	/// Each last name joins one entry from this table directly to one from lastNamesSecond, with no
	/// space between them.
	/// </summary>
	public static string[] lastNamesFirst = {
		"Fran",
		"Lom",
		"Sand",
		"Forre",
		"Grul",
		"Din",
		"Vimmin",
		"Zerk",
		"Kimmin",
		"Rupper",
		"Bontle",
		"Cris",
		"Drew",
		"Ung",
		"Ina"
	};
	public static string[] lastNamesSecond = {
		"druman",
		"lipo",
		"stred",
		"mon",
		"rica",
		"ju",
		"ders",
		"simo",
		"ski",
		"ford",
		"jimo",
		"burg",
		"berg"
		};

	public static Employee RandomEmployee(double level) {
		// The float overload includes both ends, so a level of 4 gives a factor from 2 to 4. A
		// factor of 3 passes 15000, 7500 and 3.
		double salary = UnityEngine.Random.Range((float)level/2f, (float)level);
		return new Employee(GetRandomName(), salary * 5000, salary * 2500, salary);
	}
	
	public static string GetRandomName() {
		// The int overload excludes its upper bound, so every index stays inside its array.
		string name = firstNames[UnityEngine.Random.Range(0, firstNames.Length)] + " " + lastNamesFirst[UnityEngine.Random.Range(0, lastNamesFirst.Length)] + lastNamesSecond[UnityEngine.Random.Range(0, lastNamesSecond.Length)];
		return name;
	}

}
}
