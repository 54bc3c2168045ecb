/// <summary>
/// Game-wide events every mini-game subscribes to; each trigger reaches all current subscribers.
/// </summary>
public static class GameEventManager {

	public delegate void GameEvent();
	public static event GameEvent GameInit;
	public static void TriggerGameInit(){
		if(GameInit!=null)
			GameInit();
	}
	public static event GameEvent GameStart;
	public static void TriggerGameStart(){
		if(GameStart!=null)
			GameStart();
	}
	public static event GameEvent GameOver;
	public static void TriggerGameOver(){
		if(GameOver!=null)
			GameOver();
	}
	public static event GameEvent GameFinish;
	public static void TriggerGameFinish(){
		if(GameFinish!=null)
			GameFinish();
	}
}
