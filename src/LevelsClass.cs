using System.Linq;

public class LevelsClass {
	// The collectible of each level, 1 to 15; levels 1, 5 and 9 have none.
	public static string[] levelCollectibles = {
		string.Empty, string.Empty, "Lamp", "Vase", "Portrait", string.Empty, "Cookiejar", "Ovenmitts", "Lasagna",
		string.Empty, "Clock", "Socks", "Teddybear", "Flowerpot", "Larva", "Bird"
	};

	// The text of each achievement, 1 to 24: placeholders.
	public static string[] achieveTexts = Enumerable.Range(0, 25).Select(i => "Achievement " + i).ToArray();
}
