//--------------------------------------
//--------------------------------------
public class Gameplay : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; Penguin, Score and ThrowObject read onPause, score and currentLevel
	/// through this reference.
	/// </summary>
	public static Gameplay instance;

	/// <summary>
	/// Update acts on LevelStart (keeps asking the truck to arrive) and on PenguinDied (respawn
	/// countdown); Game does nothing there; the other states are checked by OnGamePause and
	/// TruckOut.
	/// </summary>
	public enum State
	{
		None,
		LevelStart,
		Game,
		Pause,
		PenguinDied,
		LevelEndGood,
		LevelEndBad,
	}

	public TruckController truckController;
	public Penguin penguin;
	public TapControl tapControl;
	public BeanBagStack beanBagStack;
	public Thrower thrower;
	public UnityEngine.Transform buttonGameplayPause;
	UnityEngine.Animator numberTimer;
	UILabel bagsCounter;
		
	[UnityEngine.HideInInspector]
	public Score score;		

	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject userGO;

	[UnityEngine.HideInInspector]
	public bool onPause;

	/// <summary>
	/// Saved when pausing so unpausing can return to whatever state was active, including
	/// LevelStart.
	/// </summary>
	Gameplay.State	priorState;

	public int currentLevel;
	UnityEngine.Color penguinColor;
	
	//--------------------------------------
	//--------------------------------------
	Gameplay.State 	state;
	/// <summary>
	/// Seconds elapsed in PenguinDied; reset to 0 by OnPenguinDied and compared against lapse.
	/// </summary>
	float 		time;
	/// <summary>
	/// Delay in seconds between losing a life and the thrower and penguin restarting.
	/// </summary>
	float		lapse = 3.0f;
	
	//--------------------------------------
	//--------------------------------------
	void Awake()
	{
		instance = this;
		
		// Both objects are found by scene name, so they must exist before this Awake runs.
		score			= TransformUtil.GetComponent<Score>("Game");
		buttonGameplayPause	= TransformUtil.GetComponent<UnityEngine.Transform>("ButtonGameplayPause");
	}
	
	//--------------------------------------
	//--------------------------------------
	void Start()
	{
		// Must run before the per-level score arrays below are read and before any StartGame reads
		// balance values.
		ConfigManager.instance.Parse();
				
		penguin.SetData( tapControl, beanBagStack);
		// Subscribed with += and Start runs once, so the handler is attached a single time.
		penguin.onPenguinDied				+= OnPenguinDied;
		
		beanBagStack.onBagsChanged			= OnBagsStackChanged;
		beanBagStack.onBagsCompleted		= OnBagsStackCompleted;
	
		numberTimer		= TransformUtil.GetComponent<UnityEngine.Animator>("NumberTimer");
		
		userGO 			= UnityEngine.GameObject.FindGameObjectWithTag("User");
		// Level score tables 0 through 4 are sent in order, and then OnFlowStart is sent last.
		userGO.SendMessage("OnAddLevelScores", ConfigManager.instance.GetScoresArrayByLevel(0));
		userGO.SendMessage("OnAddLevelScores", ConfigManager.instance.GetScoresArrayByLevel(1));
		userGO.SendMessage("OnAddLevelScores", ConfigManager.instance.GetScoresArrayByLevel(2));
		userGO.SendMessage("OnAddLevelScores", ConfigManager.instance.GetScoresArrayByLevel(3));
		userGO.SendMessage("OnAddLevelScores", ConfigManager.instance.GetScoresArrayByLevel(4));
		userGO.SendMessage("OnFlowStart");
		
		numberTimer.speed		= 1.0f;
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnGamePause(bool value)
	{
		// Once the last life is lost, pause requests are ignored, so the state stays LevelEndBad
		// for TruckOut to check when the truck has left.
		if(state == State.LevelEndBad)
		{
			return;
		}
		
		onPause = value;
		
		if(value)
		{
			// Pausing freezes the countdown animator and stops throwing; resuming restarts the
			// thrower with its timer at zero rather than continuing it.
			priorState		= state;
			numberTimer.speed	= 0;
			state				= Gameplay.State.Pause;
			thrower.Stop();
		}
		else
		{
			state		= priorState;
			numberTimer.speed	= 1.0f;
			thrower.Initialize();
		}

		penguin.Pause(value);

		if(value)
		{
			SoundManager.instance.Pause("game");
		}
		else
		{
			SoundManager.instance.Resume("game");
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnGameStart(int level)
	{
		// OnGameStart and OnGameRestart run the same steps: show the pause button, run the timer,
		// record the level, start it and loop the theme.
		buttonGameplayPause.gameObject.SetActive(true);
		numberTimer.speed	= 1.0f;
		
		currentLevel = level;
		
		StartGame(level);

		SoundManager.instance.PlaySoundOnce("music", "Music_GameTheme", true);
	}

	//--------------------------------------
	//--------------------------------------
	void OnGameRestart(int level)
	{
		buttonGameplayPause.gameObject.SetActive(true);
		numberTimer.speed	= 1.0f;

		currentLevel = level;

		StartGame(level);
		
		SoundManager.instance.PlaySoundOnce("music", "Music_GameTheme", true);
	}
		
	//--------------------------------------
	//--------------------------------------
	void OnGameCancel()
	{
		// Leave is given no callback, so TruckOut never runs and no OnLevelFinished is sent after
		// a cancel.
		state		= Gameplay.State.None;

	
		//throw
		thrower.Stop();
		
		//truck
		truckController.Leave(null);
		
		//penguin
		penguin.ResetBags();
		penguin.Stop();
		
		//flags e contadores
		onPause				= false;

		SoundManager.instance.Stop("game");
		SoundManager.instance.Stop("music");
	}

	//--------------------------------------
	//--------------------------------------
	void OnGameChangeLanguage(string language)
	{
	}

	//--------------------------------------
	//--------------------------------------
	void SetColor()
	{
		penguin.SetColor(penguinColor);
		LifeController.instance.SetColor(penguinColor);
	}

	//--------------------------------------
	//--------------------------------------
	void OnGamePenguinColorChange(UnityEngine.Color color)
	{
		penguinColor = color;
	}

	//--------------------------------------
	//--------------------------------------
	void StartGame(int level)
	{
		BalanceConfig balanceConfig = ConfigManager.instance.GetBalanceByLevel(level);
		
		// LifeController.Create must come before penguin.SetLives and SetColor, because both index
		// the icon list it builds.
		LifeController.instance.Create(balanceConfig.Lives);
		beanBagStack.SetMaxBags(balanceConfig.BagsToWin);
		beanBagStack.ResetBags();
		
		penguin.SetLives(balanceConfig.Lives);
		penguin.ResetBags();
		penguin.ForcePosition(0.0f);

		thrower.SetThrowTime(ConfigManager.instance.configGame.throwTime);
		// LaunchRatio is a percentage, e.g. 150 becomes 1.5, so the thrower's timer runs one and a
		// half times faster.
		thrower.SetThrowRatio(balanceConfig.LaunchRatio / 100.0f);
		thrower.SetFallSpeed(balanceConfig.FallSpeed);
		
		// Weights for the four throw objects; the bag (index 0) gets what remains of 100, e.g.
		// Anvil 10, FlowerPot 5 and Fish 5 leave 80 for bags.
		thrower.SetPercent( 0, 100 - (balanceConfig.Anvil + balanceConfig.FlowerPot + balanceConfig.Fish));
		thrower.SetPercent( 1, balanceConfig.Anvil);
		thrower.SetPercent( 2, balanceConfig.FlowerPot);
		thrower.SetPercent( 3, balanceConfig.Fish);

		// Play does not start here; Update sees LevelStart and asks the truck to arrive, and
		// TruckIn then switches to Game.
		state			= Gameplay.State.LevelStart;
		
		score.ResetPoints();

		SetColor();
	}
	
	//--------------------------------------
	//--------------------------------------
	void Update()
	{
		if(state == Gameplay.State.LevelStart)
		{
			// Called every frame while the state is still LevelStart.
			truckController.Arrive(TruckIn);
		}

		if(state == Gameplay.State.Game)
		{
		}		

		if(state == Gameplay.State.PenguinDied)
		{
			// Counts the respawn delay; once it passes lapse (3 s) throwing and player control
			// resume together.
			time			+= UnityEngine.Time.deltaTime;
			
			if(time > lapse)
			{
				thrower.Initialize();
				penguin.Initialize();
				state		= Gameplay.State.Game;
			}
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	void TruckIn()
	{
		// Callback given to Arrive; it resets lives to their maximum and clears both the penguin's
		// and the stack's bags.
		penguin.Initialize();
		penguin.ResetLives();
		thrower.Initialize();
		beanBagStack.ResetBags();

		// If pause was requested while the truck was arriving, pause is reapplied so the thrower
		// and input just started here are stopped again.
		if(onPause)
		{
			OnGamePause(true);
		}
		else
		{
			state		= Gameplay.State.Game;
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	void TruckOut()
	{
		if(state == Gameplay.State.LevelEndGood)
		{
			// A win reports the points earned; a loss reports the constant 2.
			userGO.SendMessage("OnLevelFinished", score.GetPoints());
		}

		if(state == Gameplay.State.LevelEndBad)
		{
			// Sent only when the state is LevelEndBad.
			userGO.SendMessage("OnLevelFinished", 2);
		}
		
		SoundManager.instance.Stop("game");
		SoundManager.instance.Stop("music");
	}

	//--------------------------------------
	//--------------------------------------
	void OnPenguinDied(int lives)
	{
		thrower.Stop();
		
		// With no lives left there is no respawn: the pause button is hidden and the truck leaves,
		// reporting through TruckOut.
		if(lives == 0)
		{
			state		= Gameplay.State.LevelEndBad;

			buttonGameplayPause.gameObject.SetActive(false);

			truckController.Leave(TruckOut);		
			return;
		}

		// Restarts the respawn countdown read in Update and fires the on-screen timer animation.
		time			= 0;
		state			= Gameplay.State.PenguinDied;
		numberTimer.SetTrigger("start");
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnBagsStackChanged(int bags, int bagsMax)
	{
		// The label is looked up lazily on first use, since the stack may report before Start has
		// finished.
		if(bagsCounter == null)
		{
			bagsCounter	= TransformUtil.GetComponent<UILabel>("BagsCounter");
		}
		
		// e.g. 3 of 10 bags shows "3/10".
		bagsCounter.text= string.Empty + bags + "/" + bagsMax;
	}

	//--------------------------------------
	//--------------------------------------
	void OnBagsStackCompleted()
	{
		// Winning mirrors OnGameCancel, except that Leave gets TruckOut so that OnLevelFinished
		// reports the points.
		state		= Gameplay.State.LevelEndGood;

	
		//throw
		thrower.Stop();
		
		//truck
		truckController.Leave(TruckOut);
		
		//penguin
		penguin.ResetBags();
		penguin.Stop();
	}
}
