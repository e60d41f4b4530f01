using UnityEngine;

public class AchievementsManager : MonoBehaviour
{	
	public delegate bool AchievementTesting();
	
	[System.Serializable]
	public class AchievementData
	{
		public string Name;
		public int OpenfeintID;
		public int Score;
		public bool ExecuteAtLevelEnd; // Por optimización el end level achievement solo necesita levelNumber y worldFrom. EL valor por defecto es -1 y se ejecuta siempre.
		public int LevelNumber = -1;
		public GameManager.World WorldFrom = GameManager.World.Unselected;
		public bool CampaignAchievement; // Cuando el usuario inicia sesion en OpenFeint, los achievements que han sido hechos en campaña se actualizan tambien
		public AchievementTesting ExecutionTest;
	}
	
	public AchievementData[] Achievements;
	public AudioClip AchievementOk;
	
	/*
	 * Este método inicializa el array Achievements, con todos los datos de cada objetivo
	 */	
	[ContextMenu("Default achievements")]
	void MakeDefaultValues()
	{
		// Slot order is the index contract used by Start, OnFinishCampaign, OnFinishTimeAttack and
		// the event methods; reordering entries breaks those indices.
		Achievements = new AchievementData[21];
		for(int i = 0; i < Achievements.Length; i++)
			Achievements[i] = new AchievementData();
		int cont = 0;
		Achievements[cont].Name = "Cogiendo el truco";
		Achievements[cont].OpenfeintID = 718042;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement1;
		
		Achievements[++cont].Name = "El Rey de la Jungla";
		Achievements[cont].OpenfeintID = 718052;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement2;
		
		Achievements[++cont].Name = "La fiesta No-Muerta";
		Achievements[cont].OpenfeintID = 718072;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement3;
		
		Achievements[++cont].Name = "Vive la FERIA!";
		Achievements[cont].OpenfeintID = 718062;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement4;
		
		Achievements[++cont].Name = "Llego tarde, llego tarde!";
		Achievements[cont].OpenfeintID = 718082;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement5;
		
		Achievements[++cont].Name = "Thunderstruck";
		Achievements[cont].OpenfeintID = 718092;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecutionTest = TestAchievement6;
		
		Achievements[++cont].Name = "Diana!";
		Achievements[cont].OpenfeintID = 718102;
		Achievements[cont].Score = 20;
		Achievements[cont].CampaignAchievement = true;
		Achievements[cont].ExecuteAtLevelEnd = false;
		Achievements[cont].ExecutionTest = TestAchievement7;
		
		Achievements[++cont].Name = "Cazanenanos";
		Achievements[cont].OpenfeintID = 717712;
		Achievements[cont].Score = 20;
		Achievements[cont].ExecutionTest = TestAchievement8;
		
		Achievements[++cont].Name = "Yo no soy Mario";
		Achievements[cont].OpenfeintID = 717722;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 2;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement9;		
		
		Achievements[++cont].Name = "Esquiva el topo!";
		Achievements[cont].OpenfeintID = 717802;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 4;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement10;		

		Achievements[++cont].Name = "Livin' la vida loca";
		Achievements[cont].OpenfeintID = 717812;
		Achievements[cont].Score = 20;
		Achievements[cont].ExecutionTest = TestAchievement11;	
		
		Achievements[++cont].Name = "Frogger";
		Achievements[cont].OpenfeintID = 717822;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 6;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement12;
		
		Achievements[++cont].Name = "Ya soy bastante dulce";
		Achievements[cont].OpenfeintID = 720172;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 7;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement13;
		
		Achievements[++cont].Name = "I know Golf-fu";
		Achievements[cont].OpenfeintID = 717832;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 9;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement14;
		
		Achievements[++cont].Name = "Con estilo";
		Achievements[cont].OpenfeintID = 717842;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 10;
		Achievements[cont].WorldFrom = GameManager.World.MutantJungle;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement15;
		
		Achievements[++cont].Name = "dfasd";
		Achievements[cont].OpenfeintID = 720182;
		Achievements[cont].Score = 20;
		
		Achievements[++cont].Name = "Going under";
		Achievements[cont].OpenfeintID = 726482;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 5;
		Achievements[cont].WorldFrom = GameManager.World.UnFair;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement17;
		
		Achievements[++cont].Name = "Esquiva el fantasma!";
		Achievements[cont].OpenfeintID = 720452;
		Achievements[cont].Score = 20;
		Achievements[cont].LevelNumber = 6;
		Achievements[cont].WorldFrom = GameManager.World.UnFair;
		Achievements[cont].ExecuteAtLevelEnd = true;
		Achievements[cont].ExecutionTest = TestAchievement18;
		
		Achievements[++cont].Name = "Buscando a Jojo";
		Achievements[cont].OpenfeintID = 720472;
		Achievements[cont].Score = 20;
		
		Achievements[++cont].Name = "Duck Hunt-er!";
		Achievements[cont].OpenfeintID = 726462;
		Achievements[cont].Score = 20;
		Achievements[cont].ExecutionTest = TestAchievement20;
		
		Achievements[++cont].Name = "Good Samaritan";
		Achievements[cont].OpenfeintID = 742062;
		Achievements[cont].Score = 20;
	}
	
	/*
	 * Este método iterara por cada achievement y testeara, si cumple las condiciones, actualiza el estado instantaneamente
	 */
	public void TestAchievements()
	{
		for(int i = 0; i < Achievements.Length; i++)
		{
			// Entries without a delegate are skipped, because some are unlocked straight from
			// event methods.
			if(Achievements[i].ExecutionTest != null && Achievements[i].ExecutionTest())
				UnlockAchievement(i);
		}
	}
	
	/*
	 * Métodos de testeo para los achievements
	 */
	public bool TestAchievement1()
	{
		return TestCampaignLevelsUnderPar(mManager.Campaigns[0].BestLevelPar); // 0 = Campaña facil de mutant jungle
	}
	
	public bool TestAchievement2()
	{
		return TestCampaignLevelsUnderPar(mManager.Campaigns[1].BestLevelPar); // 1 = Campaña dificil de mutant jungle
	}
	
	public bool TestAchievement3()
	{
		return TestCampaignLevelsUnderPar(mManager.Campaigns[2].BestLevelPar); // 2 = Campaña facil de undead fair
	}
	
	public bool TestAchievement4()
	{
		return TestCampaignLevelsUnderPar(mManager.Campaigns[3].BestLevelPar); // 3 = Campaña dificil de undead fair
	}
	
	public bool TestAchievement5()
	{
		// A best time above 0 is read as the time attack being completed for that campaign.
		if(mManager.Campaigns[0].TimeAttack_BestTime > 0 && mManager.Campaigns[2].TimeAttack_BestTime > 0)
			return true;
		return false;
	}
	
	public bool TestAchievement6()
	{
		if(mManager.Campaigns[1].TimeAttack_BestTime > 0 && mManager.Campaigns[3].TimeAttack_BestTime > 0)
			return true;
		return false;
	}
	
	public bool TestAchievement7()
	{
		bool controlAchievement = true;
		for(int i = 0; i < mBitmaskForDiana.Length; i++)
		{
			if(mBitmaskForDiana[i] == false)
			{
				controlAchievement = false;
				break;
			}
		}
		return controlAchievement;
	}
	
	public bool TestAchievement8()
	{
		// Goliath ha sido destruido por todos los lados en el mismo nivel y ha tirado < 10 bolas en este
		return mGoliathBreaks == 7 && mManager.GetShots() <= 9;
	}
	
	public bool TestAchievement9()
	{
		// No ha colisionado con ningun champiñon
		return !mHasCollisionWithMushrooms && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement10()
	{
		// No ha colisionado con ningun mole
		return !mHasCollisionWithMoles && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement11()
	{
		// El mutant ha estado girado durante 30 segundos
		return mFlowerTime >= 30;
	}
	
	public bool TestAchievement12()
	{
		bool controlAchievement = true;
		// All three frogs must have eaten the ball, and the level must also be under par.
		for(int i = 0; i < mFrogsBitmask.Length; i++)
		{
			if(mFrogsBitmask[i] == false)
			{
				controlAchievement = false;
				break;
			}
		}
		return controlAchievement && mLastLevelUnderPar;
	}
	
	public bool TestAchievement13()
	{
		// No ha colisionado con ninguna miel
		return !mHasCollisionWithHoney && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement14()
	{
		// Ha hecho el nivel en no mas de 2 tiros
		return mLastLevelShotsDone <= 2;
	}
	
	public bool TestAchievement15()
	{
		// Ha tirado desde mutant jungle 10
		return mLastShotFromLastIsleInMJ10 && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement17()
	{
		bool controlAchievement = true;
		// All five holes must be hit, with the level finished in at most 9 shots.
		for(int i = 0; i < mHolesBitmask.Length; i++)
		{
			if(mHolesBitmask[i] == false)
			{
				controlAchievement = false;
				break;
			}
		}
		return controlAchievement && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement18()
	{
		// No ha colisionado con ningun fantasma
		return !mHasCollisionWithGhost && mLastLevelShotsDone <= 9;
	}
	
	public bool TestAchievement20()
	{
		// Ha colisionado con todos los patos
		bool controlAchievement = true;
		for(int i = 0; i < mDuckHits.Length; i++)
		{
			if(mDuckHits[i] == false)
			{
				controlAchievement = false;
				break;
			}
		}
		return controlAchievement;
	}
	
	/*
	 * Método para saber si todos los niveles dados son par o mejor
	 */
	public bool TestCampaignLevelsUnderPar(int[] levelsData)
	{
		// A best result above 0 means over par, so 0 or below counts as par or better. An empty
		// array returns true.
		for(int i = 0; i < levelsData.Length; i++)
			if(levelsData[i] > 0)
				return false;
		return true;
	}
	
	/*
	 * Este método solo testea los achievements en los que la variable CampaignAchievement está activada, se utiliza
	 * cuando el usuario inicia sesion en OpenFeint para actualizar sus achievements de campaña
	 */
	public void TestCampaignAchievements()
	{
		for(int i = 0; i < Achievements.Length; i++)
		{
			// This calls ExecutionTest without a null check, so every entry flagged
			// CampaignAchievement must have a delegate assigned in Start before a login event
			// arrives.
			if(Achievements[i].CampaignAchievement && Achievements[i].ExecutionTest())
				UnlockAchievement(i);
		}		
	}
	
	public void TestEndLevelAchievements(int level, GameManager.World world)
	{
		/*
		 * Iteramos por todo el array, si el flag de ejecutar al final del nivel esta activo, lo ejecuta
		 * solo si cumple los criterios, es decir; id nivel coincida con el actual, o la id del mundo coincida
		 * Se evitan ejecuciones innecesarias, para ahorrar optimización
		 */
		for(int i = 0; i < Achievements.Length; i++)
		{
			if(Achievements[i].ExecuteAtLevelEnd)
			{
				// A value of -1 for LevelNumber, or Unselected for WorldFrom, acts as a wildcard
				// that matches any level or world.
				if(Achievements[i].LevelNumber == -1 || Achievements[i].LevelNumber == level)
				{
					if(Achievements[i].WorldFrom == GameManager.World.Unselected || Achievements[i].WorldFrom == world)
					{
						// No null check here, so any entry with ExecuteAtLevelEnd set needs a test
						// delegate or this throws.
						if(Achievements[i].ExecutionTest())
							UnlockAchievement(i);
					}
				}
			}
		}
	}
	
	/*
	 * Metodo que se llamará cuando un achievement se vaya a desbloquear
	 */
	public void UnlockAchievement(int index)
	{
		// Outside the editor this has no effect; in the editor it only plays the success sound.
		if(Application.isEditor)
			OnAchievementEvent(true);
	}
	
	/*
	 * Método que resetea todos los datos guardados para los achievements en base a sucesos  de un nivel
	 * Se utiliza al empezar un nivel para hacer hincapie en que no colisiones con nada en este nivel en concreto
	 */
	void ResetDataForLevelAchievements()
	{
		ResetBullseyeBitmask();
		ResetGoliathBreak();
		ResetMushroomsToggle();
		ResetMoleToggle();
		ResetFrogsBitmask();
		ResetHoneyToggle();
		ResetMJ10Achievement();
		ResetHolesBitmask();
		ResetGhostToggle();
		ResetDucksBitmask();
		mLastLevelShotsDone = 0;
		mLastLevelTimeDone = 0;
		mLastLevelUnderPar = false;
	}
	
	/*
	 * Eventos flitrados por el manager al principio de cada mundo o nivel
	 */
    public void OnBeginLevel(int level, GameManager.World world)
    {
		// The level and world are stored so that OnEndLevel and OnBeginShot can find out which
		// level is in play.
		mWorld = world;
		mLevel = level;
		// Collision toggles are reset to false here, before any collision events, so the "no
		// collision" tests only cover this level.
		ResetDataForLevelAchievements();
	}

    public void OnEndLevel(int shotsDone, float timeDone)
    {
		mLastLevelShotsDone = shotsDone;
		mLastLevelTimeDone = timeDone;
		// The under-par flag is computed before the end-level tests run, because TestAchievement12
		// reads it.
		mLastLevelUnderPar = shotsDone <= mManager.GetParForActualLevel();
		// Four specific levels map to slots 0 to 3 of the bullseye mask; a level finished in one
		// shot marks its slot, and the Diana test needs all four.
		if(mLevel == 1 && mWorld == GameManager.World.MutantJungle)
			UpdateBullseyeData(0, shotsDone);
		else if(mLevel == 3 && mWorld == GameManager.World.UnFair)
			UpdateBullseyeData(1, shotsDone);
		else if(mLevel == 4 && mWorld == GameManager.World.UnFair)
			UpdateBullseyeData(2, shotsDone);
		else if(mLevel == 8 && mWorld == GameManager.World.UnFair)
			UpdateBullseyeData(3, shotsDone);
		// This runs last so that shots, par and bullseye data from this level are already stored
		// when the tests read them.
		TestEndLevelAchievements(mLevel, mWorld);
	}

    public void OnBeginShot()
    {
		// Decimos que el último nivel de MJ no se ha hecho desde la última isla
		if(mLevel == 10 && mWorld == GameManager.World.MutantJungle)
			mLastShotFromLastIsleInMJ10 = false;
	}
	
	public void OnFinishCampaign (GameManager.Campaign campaign, int[] campaignPar)
    {
		// Unlocks happen only when every level in the given par array is at par or better.
		if(TestCampaignLevelsUnderPar(campaignPar))
		{
			switch(campaign.ID)
			{
				case GameManager.CampaignsEnum.MJ_EASY:
					UnlockAchievement(0);
					break;
				case GameManager.CampaignsEnum.MJ_HARD:
					UnlockAchievement(1);
					break;
				case GameManager.CampaignsEnum.UF_EASY:
					UnlockAchievement(2);
					break;
				case GameManager.CampaignsEnum.UF_HARD:
					UnlockAchievement(3);
					break;
			}
		}		
	}
	
	public void OnFinishTimeAttack(GameManager.Campaign campaign)
    {
		if(campaign.ID == GameManager.CampaignsEnum.MJ_EASY || campaign.ID == GameManager.CampaignsEnum.UF_EASY)
		{
			if(TestAchievement5())
				UnlockAchievement(4);
		}
		else if(campaign.ID == GameManager.CampaignsEnum.MJ_HARD || campaign.ID == GameManager.CampaignsEnum.UF_HARD)
		{
			if(TestAchievement6())
				UnlockAchievement(5);
		}			
		
	}
	
	public void OnLoadData()
    {
		// Four slots, matching the four bullseye levels in OnEndLevel. A key that has never been
		// saved reads as 0, so that slot loads as false.
		mBitmaskForDiana = new bool[4];
		for(int i = 0; i < mBitmaskForDiana.Length; i++)
			mBitmaskForDiana[i] = PlayerPrefs.GetInt(string.Format("DianaAchievement{0}", i)) == 1;
		
		mFlowerTime = PlayerPrefs.GetFloat("FlowerTime");
    }

    public void OnSaveData()
    {
		// OnLoadData must run before this, or the mask is null and this throws.
		for(int i = 0; i < mBitmaskForDiana.Length; i++)
			PlayerPrefs.SetInt(string.Format("DianaAchievement{0}", i), mBitmaskForDiana[i] ? 1 : 0);
		
		PlayerPrefs.SetFloat("FlowerTime", mFlowerTime);
	}

    public void OnAchievementEvent(bool success)
    {
		if(success)
			audio.PlayOneShot(AchievementOk, mManager.FXVolume);
	}

    public void OnOFUserLoggedIn(string userID)
    {
		/*
		 * Cuando has iniciado sesion en OpenFeint, testeamos los achievements de campaña, para desbloquear
		 * los achievements que reunen los criterios para su desbloqueo
		 */
		TestCampaignAchievements();
	}
	
	public void ResetBullseyeBitmask()
    {
		if(mBitmaskForDiana != null)
		{
		}
	}
	
	void UpdateBullseyeData(int index, int shots)
    {
		if(shots == 1)
			mBitmaskForDiana[index] = true;		
		// With 4 slots each one is worth 25, so three hit slots give 75; the percentage is
		// computed but not stored.
		float equaldivision = 100f / mBitmaskForDiana.Length;
		float finalPercentage = 0;
		for(int i = 0; i < mBitmaskForDiana.Length; i++)
		{
			if(mBitmaskForDiana[i])
				finalPercentage += equaldivision;
		}
	}
	
	public void ResetGoliathBreak()
    {
		mGoliathBreaks = 0;			
	}
	
	public void AddGoliathBreak()
    {
		mGoliathBreaks++;
		// Index 7 is the Goliath entry; the test runs on every break so it can unlock mid-level,
		// as soon as the seventh break lands with at most 9 shots counted.
		if(Achievements[7].ExecutionTest())
			UnlockAchievement(7);
	}
	
	public void ResetMushroomsToggle()
    {
		mHasCollisionWithMushrooms = false;
	}
	
	public void MushroomCollision()
    {
		mHasCollisionWithMushrooms = true;
	}
	
	public void ResetMoleToggle()
    {
		mHasCollisionWithMoles = false;
	}
	
	public void MoleCollision()
    {
		mHasCollisionWithMoles = true;
	}
	
	public void SetFlowerTimeTurned(float time)
    {
		mFlowerTime += time;
		// Index 10 is the flower entry; mFlowerTime adds up across levels and sessions, because it
		// is saved and never reset per level.
		if(Achievements[10].ExecutionTest())
			UnlockAchievement(10);
	}

    public void ResetFrogsBitmask()
    {
		// A new array each level means the frog, hole and duck indices passed in by callers must
		// stay below 3, 5 and 2.
		mFrogsBitmask = new bool[3];
		for(int i = 0; i < mFrogsBitmask.Length; i++)
			mFrogsBitmask[i] = false;
	}
	
	public void FrogEatsBall(int frogIndex)
    {
		mFrogsBitmask[frogIndex] = true;
	}
	
	public void ResetHoneyToggle()
    {
		mHasCollisionWithHoney = false;
	}
	
	public void HoneyCollision()
    {
		mHasCollisionWithHoney = true;
	}
	
	public void ResetMJ10Achievement()
    {
		mLastShotFromLastIsleInMJ10 = false;		
	}

    public void ShotFromIsleInMJ10()
    {
		mLastShotFromLastIsleInMJ10 = true;
	}

    public void TakenArgosInMovement()
    {
		UnlockAchievement(15);
	}

    public void ResetHolesBitmask()
    {
		mHolesBitmask = new bool[5];
		for(int i = 0; i < mHolesBitmask.Length; i++)
			mHolesBitmask[i] = false;
	}

    public void SetHoleHit(int index)
    {
		mHolesBitmask[index] = true;
	}
	
	public void ResetGhostToggle()
    {
		mHasCollisionWithGhost = false;
	}
	
	public void GhostCollision()
    {
		mHasCollisionWithGhost = true;
	}
	
	public void JojoHasBeenWatched()
    {
		UnlockAchievement(18);
	}
	
	public void ResetDucksBitmask()
    {
		mDuckHits = new bool[2];
		for(int i = 0; i < mDuckHits.Length; i++)
			mDuckHits[i] = false;
	}
	
	public void SetDuckHit(int index)
    {
		mDuckHits[index] = true;
		// Index 19 is the duck entry; the test runs after each hit so it unlocks on the hit that
		// completes the set.
		if(Achievements[19].ExecutionTest())
			UnlockAchievement(19);
	}
	
	public void ApplicationHasBeenRated()
    {
		UnlockAchievement(20);
	}
	
	bool[] mBitmaskForDiana = null;
	
	int mGoliathBreaks = 0;
	float mFlowerTime = 0;
	bool[] mFrogsBitmask = null;
	/// <summary>
	/// These start true so that an achievement cannot pass before OnBeginLevel has reset the
	/// toggles.
	/// </summary>
	bool mHasCollisionWithMushrooms = true;
	bool mHasCollisionWithMoles = true;
	bool mHasCollisionWithHoney = true;
	bool mLastShotFromLastIsleInMJ10 = false;
	bool mArgosTakenInMovement = false;
	bool[] mHolesBitmask = null;
	bool mHasCollisionWithGhost = true;
	bool[] mDuckHits = null;
	
	GameManager mManager;
	
	GameManager.World mWorld;
	int mLevel;
	bool mLastLevelUnderPar = false;
	int mLastLevelShotsDone = 0;
	float mLastLevelTimeDone = 0;
	
	bool mFirstUpdate = true;
	
	/// <summary>
	/// Start wires the delegates because serialized data does not keep them, so entries set in the
	/// inspector arrive with no tests. Entry indices here must match the order built in
	/// MakeDefaultValues and the hard-coded indices used elsewhere in this class.
	/// </summary>
	void Start()
	{
		mManager = GetComponent(typeof(GameManager)) as GameManager;
		
		// Setup para los delegates de los achievements
		Achievements[0].ExecutionTest = TestAchievement1;
		Achievements[1].ExecutionTest = TestAchievement2;	
		Achievements[2].ExecutionTest = TestAchievement3;	
		Achievements[3].ExecutionTest = TestAchievement4;	
		Achievements[4].ExecutionTest = TestAchievement5;	
		Achievements[5].ExecutionTest = TestAchievement6;	
		Achievements[6].ExecutionTest = TestAchievement7;	
		Achievements[7].ExecutionTest = TestAchievement8;	
		Achievements[8].ExecutionTest = TestAchievement9;	
		Achievements[9].ExecutionTest = TestAchievement10;	
		Achievements[10].ExecutionTest = TestAchievement11;	
		Achievements[11].ExecutionTest = TestAchievement12;	
		Achievements[12].ExecutionTest = TestAchievement13;	
		Achievements[13].ExecutionTest = TestAchievement14;	
		Achievements[14].ExecutionTest = TestAchievement15;	
		// Index 15 gets no test, so TestEndLevelAchievements, TestCampaignAchievements and other
		// direct ExecutionTest calls must never reach entry 15 with a null delegate; only
		// TestAchievements checks for null.
		Achievements[16].ExecutionTest = TestAchievement17;	
		Achievements[17].ExecutionTest = TestAchievement18;	
		Achievements[19].ExecutionTest = TestAchievement20;	
	}
	
}
