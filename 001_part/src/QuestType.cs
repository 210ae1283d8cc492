/// <summary>
/// Quest kinds; LaunchScenes registers one QuestWindows prefab per value, named after it.
/// </summary>
public enum QuestType
{
	Scene,
	MiniGame,
	MiniGameTest,
	MiniGameLevel,
	MiniGameScore,
	Website,
	YouTube,
	Trivia,
	TriviaClient,
	TwitterFollow,
	TwitterPost,
	Twitch,
	Push,
	Scan,
	Scan3D
}
