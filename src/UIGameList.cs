/*
 * Handles a click on a game in the game list. It checks that the level menu, if there is one, has
 * settled on that game, takes an optional line count from the name, and finds the matching
 * configured Game. It then stores the game and line count on Skin.Manager and loads the game's
 * scene.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIGameList : MonoBehaviour
{
    [Serializable]
    public class Game
    {
        public GamesManager.GameName name;
        public Transform root;
        public bool messageAtRight;
        public int prizeLines = 25;
    }
    
	[SerializeField] private UIGameLockedMessage uiGameLockedMessage;
	[SerializeField] private float messageOffset;
	[SerializeField] private GameObject uiPadlockPrefab;
	[SerializeField] private List<Game> games;
	
	private const int LOW_MEMORY_SIZE = 1500;
	
	// Public methods ----------------------------------------------	
	
	public void GameClicked(string gameName)
	{
		// it can only enter the game if the moving ended
		if (!IsCorrectlyInGameMenu(gameName))	
		    return;

		// This also rejects the click while the menu is still moving.
		if (LevelMenu2D.I && LevelMenu2D.I.isMoving)
		    return;
		
		// Game prize lines (some games have to reduce the prize because they are small)
		var splittedGameName = gameName.Split('-');
		// A name such as "X-20" becomes "X" with 20 game lines; a name without a dash uses 25, and
		// a non-numeric part after the dash makes int.Parse throw.
		if (splittedGameName.Length > 1) 
		{
		    gameName = splittedGameName[0];
	        Skin.Manager.Instance.GameLines = int.Parse(splittedGameName[1]);
		} 
		else 
		{
		    Skin.Manager.Instance.GameLines = 25;
		}

		// The lookup matches the enum name's text exactly, and a name with no configured Game ends
		// the click.
		var game = games.Find(p => p.name.ToString().Equals(gameName));
		if (game == null) 
		    return;

		var info = GamesManager.Instance.GetGameByName(game.name);
		var sceneName = info.SceneName;
		// Only slot games set CurrentGame, and the game's name must also exist in Skin.GameName or
		// Enum.Parse throws. After this, devices reporting more than 1500 MB of memory load the
		// scene directly, and the rest go through LowMemoryLoader.
		if (info.SlotGame)
		    Skin.Manager.Instance.CurrentGame = (Skin.GameName) Enum.Parse(typeof (Skin.GameName), info.Name.ToString());

		// we need this verification because low memory in Android leads the game to lag
		if (SystemInfo.systemMemorySize > LOW_MEMORY_SIZE)
		    SceneManager.LoadScene(sceneName);
		else LowMemoryLoader.Load(sceneName);
	}
	
	private static bool IsCorrectlyInGameMenu(string gameName)
	{
		var menu = LevelMenu2D.I;
		// Without a menu or its item list there is nothing to check, so the click is allowed.
		if (!menu || menu.itemsList == null)
            return true;
		
		if (menu.isMoving)
		    return false;
		
		var item = menu.CurrentItem;
		// An out-of-range or empty current item refuses the click and does not throw.
		if (item < 0 || item >= menu.itemsList.Count || menu.itemsList[item] == null)
		    return false;
		
		var itemName = menu.itemsList[item].name;
		// The full clicked name, including any dash suffix, is compared; two pairs are also
		// accepted where the item name differs from the clicked name.
		return itemName == gameName || (itemName == "Roleta" && gameName == "RoletaB") || (itemName == "CopaMex" && gameName == "CopaMexico");
	}
}
