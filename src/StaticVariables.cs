/*
 * The state that the scripts share across objects and scenes. Sound, the chosen tiger and the
 * current level last for the whole run; resetValues, called by MainScript at the start of each
 * level, puts the kill count, health, score and the per-level flags back to their start.
 */
public class StaticVariables
{
	public static int TigerID;
	public static int currentLevel;
	public static int score;
	public static int NoofAnimalsDied;
	// 1 while a rival's death scene moves the attack button aside, 0 otherwise.
	public static int hidethings;
	// 1 during the lion's kill scene, which keeps the running sound off.
	public static int runvoice;

	public static float mHealth = 100;

	public static bool soundsEnabled = true;
	public static bool iseffects = true;
	public static bool game_Pause;
	public static bool isGameOver;
	public static bool isDeathAppear;
	public static bool CrocodileHealth;
	public static bool TigerAttack;

	// Each animal's threshold for the stored health levels, which start at 100 for a new player.
	public static int health_level_deer = 100;
	public static int health_level_horse = 100;
	public static int health_level_wolf = 110;
	public static int health_level_elephent = 120;
	public static int health_level_tiger = 130;

	public static void resetValues()
	{
		NoofAnimalsDied = 0;
		mHealth = 100;
		score = 0;
		game_Pause = false;
		isGameOver = false;
		isDeathAppear = false;
		CrocodileHealth = false;
		TigerAttack = false;
		hidethings = 0;
		runvoice = 0;
	}
}
