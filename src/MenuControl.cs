/*
 * Drives the game-selection menu built on the LevelMenu2D carousel. Swipe events (subscribed in
 * Start, removed in OnDestroy) and the J, M, Y and N keys move the carousel, but only while it is
 * not already moving. B selects the centred card: an interactable Button on the card is clicked,
 * otherwise the card's name is turned into a scene to load. For ordinary names, a "-NN" suffix
 * sets the line count, the games list and GamesManager supply the scene, and low-memory devices
 * load through LowMemoryLoader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControl : MonoBehaviour {

	[SerializeField] private List<Game> games;
     public GamesManager.GameName name;

    public List < string > jogos;

	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		SwipeDetector.OnSwipeLeft += Left;
		SwipeDetector.OnSwipeRight += Right;
           
        jogos = new List < string > ();
        jogos.AddRange(new string[] { 
                "RoletaB",
                "CopaMexico",
                "Copa2022",
                "Copa2002",
                "BELVAFEN",
                "Halloween-20",
                "Halloween-25",
                "Halloween-30",
                "NewFruit",
                "FutebolMundial",
                "AmazoniaFantasy",
                "Bucaneiras",
                "Dog",
                "EraDoGelo",
                "Pantanal",
                "PanteraCorDeRosa",
                "Roletinha",
                "NineBalls",
                "SilverBall",
                "Turbo90",
                "HotBingo",
                "Pharaos",
                "ShowBall",
                "Bahiti"
               
             });
	}
		
	void OnDestroy()
	{
		SwipeDetector.OnSwipeLeft -= Left;
		SwipeDetector.OnSwipeRight -= Right;
	}
	
	/// <summary>
	/// A left swipe advances to the next card. Right does the reverse.
	/// </summary>
	void Left()
	{
        if(!LevelMenu2D.I.isMoving)
            LevelMenu2D.I.gotoNextItem();
	}

    public void LoadKiosk()
    {
        // The key defaults to 1, so "Kiosky" loads unless "NewKiosky" was explicitly saved as 0.
        if (PlayerPrefs.GetInt("NewKiosky", 1) == 0)
        {
            SceneManager.LoadScene("Main");
        }
        else
        {
            SceneManager.LoadScene("Kiosky");
        }
    }
    public void GoToItem(int item)
    {
        if (!LevelMenu2D.I.isMoving)
            LevelMenu2D.I.gotoItem(item);
    }
	
	void Right()
	{
        if (!LevelMenu2D.I.isMoving)
            LevelMenu2D.I.gotoBackItem();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.J))
			if (!LevelMenu2D.I.isMoving)
				LevelMenu2D.I.gotoItem(0);
           
        // Requests a jump straight to carousel index 10.
        if (Input.GetKeyDown(KeyCode.M))
            if (!LevelMenu2D.I.isMoving)
                LevelMenu2D.I.gotoItem(10);

		if(Input.GetKeyDown(KeyCode.Y))
			if (!LevelMenu2D.I.isMoving)
				LevelMenu2D.I.gotoBackItem();
			
		if(Input.GetKeyDown(KeyCode.N))
			if (!LevelMenu2D.I.isMoving)
				LevelMenu2D.I.gotoNextItem();

        if (Input.GetKeyDown(KeyCode.B))
        {
            Sel();
        }
	}

    [System.Serializable]
    public class Game
	{
        public GamesManager.GameName name;
		public Transform root;
		public bool messageAtRight;
		public int prizeLines = 25;
	}

    void Sel()
    {
        if (LevelMenu2D.I == null)
            return;

        int i = LevelMenu2D.I.CurrentItem;
        // Guards against a carousel index outside itemsList, for example while the list is empty.
        if (i < 0 || i >= LevelMenu2D.I.itemsList.Count)
            return;

        GameObject card = LevelMenu2D.I.itemsList[i];
        if (card == null) return;

        UnityEngine.UI.Button btn = card.GetComponent<UnityEngine.UI.Button>();
        // A card without a Button, or with a non-interactable one, falls through to selection by
        // its GameObject name.
        if (btn != null && btn.interactable)
        {
            btn.onClick.Invoke();
            return;
        }

        Selezionato(card.name);
    }

    void Selezionato(string text)
	{
        string slotSkin = text;
        // These five names load a scene directly and skip the line count and the games lookup.
        // "Copa2002" opens a scene with a different name.
        if (slotSkin == "Copa2002")
        {
            SceneManager.LoadScene("Copa2002U17");
            return;
        }
        else if (slotSkin == "Copa2022")
        {
            SceneManager.LoadScene("Copa2022");
            return;
        }
        else if (slotSkin == "RoletaB")
        {
            SceneManager.LoadScene("RoletaB");
            return;
        }
        else if(slotSkin == "Bahiti")
        {
            SceneManager.LoadScene("Bahiti");
            return;
        }
        else if (slotSkin == "CopaMexico")
        {
            SceneManager.LoadScene("CopaMexico");
            return;
        }
        else{
            Debug.Log("Jogo Escolhido " + slotSkin);
        }

        // Example: "Halloween-20" becomes slotSkin "Halloween" with GameLines 20, while "NewFruit"
        // keeps its name with GameLines 25. A non-numeric suffix makes int.Parse throw.
        string[] tokens = slotSkin.Split('-');
        if (tokens.Length > 1) {
            slotSkin = tokens[0];
            Skin.Manager.Instance.GameLines = int.Parse(tokens[1]);
        } else {
            Skin.Manager.Instance.GameLines = 25;
        }

        // Matches on the enum's text. When nothing matches, it returns without loading a scene,
        // but GameLines has already been set above.
        Game game = games.Find(x => x.name.ToString().Equals(slotSkin));
        if(game == null)
        {
            return;
        }
        GamesManager.Game game2 = GamesManager.Instance.GetGameByName(game.name);
        string sceneName = game2.SceneName;
        print("sceneName: " + sceneName);
        // Maps the game name to the Skin enum by name. Enum.Parse throws if Skin.GameName has no
        // member with that name.
        if (game2.SlotGame)
            Skin.Manager.Instance.CurrentGame = (Skin.GameName)System.Enum.Parse(typeof(Skin.GameName), game2.Name.ToString());
 
        // systemMemorySize is in megabytes, so devices with 1500 MB or less use LowMemoryLoader.
        if (SystemInfo.systemMemorySize > 1500)
            SceneManager.LoadScene(sceneName);
        else
            LowMemoryLoader.Load(sceneName);
    }

}
