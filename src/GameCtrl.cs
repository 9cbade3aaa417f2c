/*
 * Central controller that stays loaded across scene changes. It tracks which of 15 levels are
 * unlocked in a JSON file in persistent storage, loads level scenes and spawns the player with the
 * chosen skin texture. It also runs a character shop whose unlock flags and diamond balance live
 * in PlayerPrefs. Awake publishes the static instance and refreshes the lock overlays. Start
 * creates or reads the level file and sets the level lock icons through UIcontrol.instance.
 * SaveData records progress, and setPlayerPic either selects an unlocked character or tries to buy
 * a locked one. Ad, banner and exit calls go to the current Android activity through the Java
 * bridge.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine.SceneManagement;

public class GameCtrl : MonoBehaviour {

	[SerializeField]
	private GameObject player;
	public GameObject victoryObj;
	public Button nextButton;
	public GameObject overObj;
	public GameObject tipsObj;
	public GameObject levelPanel;
	public Button homeBtn;
	public Button againBtn; 
	public Button tipsButton;
	public Button backLevelButton;
	public Button returnButton;
	public Button[] playerPic;
	public GameObject[] lockImage;

	/// <summary>
	/// LoadScenes fills this field through TryGetValue. Start declares a local variable with the
	/// same name.
	/// </summary>
	bool isDone;//动画是否播放完毕

	public Text textTiShi;

	private string filePath;//存储文件路径

	/// <summary>
	/// Assigned in Awake, so the last instance to wake replaces any earlier one.
	/// </summary>
	public static GameCtrl instance;

	public GameObject loadingPanel;//加载loading页面

	bool isPanel;//控制角色面板是否出现

	bool isPlayer;//是否选择角色

	public static bool levelShow = false;

	public static bool isFristDie = true;

	//已通关关卡
	public Dictionary<string,bool> _sceneLoad = new Dictionary<string,bool>();
	//存储瓶子的锁
	private Dictionary<GameObject,bool> bottleLockImage = new Dictionary<GameObject, bool>();

	private Dictionary<string,int> bottleLockstring = new Dictionary<string, int>();

	/// <summary>
	/// Index i gives the PlayerPrefs key for character i+1 and pairs with lockImage[i], so
	/// lockImage needs at least six entries.
	/// </summary>
	private string[] lockName = {"lockImage1","lockImage2","lockImage3","lockImage4","lockImage5","lockImage6"};

	//关卡选择状态信息

	public static int gameNumber;

	//角色
	private Texture2D texture2d;

	public Text DiamondText;

	//当游戏启动时执行
	private void Awake ()
	{
		instance = this;
		SetFilePath();
		initLockImage ();
	}

	void initLockImage()
	{
		// Key lockImage1 is forced to 1 on every call, so character 1 is always unlocked.
		PlayerPrefs.SetInt ("lockImage1", 1);//默认第一个角色可用
		for (int i = 0; i < lockName.Length; i++) {
			if (!PlayerPrefs.HasKey (lockName [i])) {
				PlayerPrefs.SetInt (lockName[i], 0);
			}
			// Child 0 is hidden when the key is 1 and shown when it is 0. setPlayerPic reads this
			// same active state to decide whether to buy.
			if (PlayerPrefs.GetInt (lockName [i]) == 1) {
				lockImage[i].transform.GetChild(0).gameObject.SetActive (false);
			}
			else
			{
				lockImage[i].transform.GetChild(0).gameObject.SetActive (true);
			}
		}
	}

	void Start ()
	{
		//如果文件不存在就创建一个
		if (!File.Exists (filePath)) {
			// The file is created empty here and filled below by WriteAllText, after the writer
			// has been released.
			StreamWriter sw = File.CreateText (filePath);
			sw.Dispose ();
			sw.Close ();
			// Keys "0" to "14" stand for the 15 levels. All start locked except "0".
			for (int i = 0; i < 15; i++) {
				_sceneLoad.Add (i.ToString(),false);
			}
			_sceneLoad["0"] = true;
			//将数据写入字典
			string jsondata = JsonMapper.ToJson (_sceneLoad);
			File.WriteAllText (filePath, jsondata,System.Text.Encoding.UTF8);
			initLockImage ();
		} 
		//有文件读取就返回一个字典
		string readData = File.ReadAllText (filePath);
		// The file is read back even on first run, so _sceneLoad is always replaced by the parsed
		// copy.
		_sceneLoad = LitJson.JsonMapper.ToObject<Dictionary<string,bool>>(readData);
		//是否有缓存并设置关卡锁
		bool isDone = false;
		// The Image child of livesBtn[i] is hidden for unlocked levels, so livesBtn needs as many
		// entries as the dictionary has keys.
		for (int i = 0; i < _sceneLoad.Count; i++) {
			if (_sceneLoad.TryGetValue (i.ToString(), out isDone)) {
				if (isDone) {
					UIcontrol.instance.livesBtn[i].transform.Find("Image").gameObject.SetActive (false);
				} else {
					UIcontrol.instance.livesBtn[i].transform.Find("Image").gameObject.SetActive (true);
				}
			}
		}


		//角色初始默认为player1
		if (!PlayerPrefs.HasKey ("PlayerName")) {
			PlayerPrefs.SetInt ("PlayerName", 1);
		}
		// The skin path is UI/PlayerNum/ followed by the character number, for example
		// UI/PlayerNum/1 by default.
		texture2d = Resources.Load<Texture2D> ("UI/PlayerNum/" + PlayerPrefs.GetInt ("PlayerName").ToString ());

		//临时 钻石初始为0
		if (!PlayerPrefs.HasKey ("diamond")) {
			PlayerPrefs.SetInt ("diamond", 0);
		}
		// Keeps this controller alive across the scene loads made by LoadScenes and OnHomeClick.
		DontDestroyOnLoad (gameObject);


		//初始解锁的角色
		initLockImage ();
		textTiShi.color = Color.black;
	}

	void InitLockImage()
	{

	}

	void decideLock()
	{
		
	}
		
	void Update ()
	{
		// The diamond label is refreshed every frame from PlayerPrefs, so purchases and rewards
		// show up immediately.
		DiamondText.text = PlayerPrefs.GetInt ("diamond").ToString ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			exit ();
		}
	}

	//重置loading页面
	void loadingActive()
	{
		loadingPanel.SetActive (false);
	}
	//存储文件路径
	private void SetFilePath()
	{
		filePath = Application.persistentDataPath + "//data.txt";
	}
		

	//设置帽子
	public void setPlayerPic(int num)
	{
		// num is the zero-based button index and the character number is num+1. For example, num 2
		// means character 3, which costs 160 while locked.
		if (lockImage[num].transform.GetChild(0).gameObject.activeSelf) {
			buyMethod (num + 1);

		} else {
			PlayerPrefs.SetInt ("PlayerName", num + 1);
			texture2d = Resources.Load<Texture2D> ("UI/PlayerNum/" + (num+1));
		}

	}
		
	void disPoseBuy(int rank, int price){
		// A successful purchase selects the character, marks it unlocked, deducts the price and
		// refreshes the overlays. For example, 200 diamonds minus 160 for character 3 leaves 40.
		if (PlayerPrefs.GetInt ("diamond") >= price) {
			texture2d = Resources.Load<Texture2D> ("UI/PlayerNum/" + rank);
			PlayerPrefs.SetInt ("PlayerName", rank);
			PlayerPrefs.SetInt ("lockImage" + rank, 1);
			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") - price);
			initLockImage ();
		} else {
			// Otherwise the TextTiShi coroutine shows a message containing the price for one
			// second.
			StartCoroutine ("TextTiShi", "钻石不足" + price);
		}
	}

	void buyMethod(int rank){
		switch(rank){
		// Character 1 costs nothing, and ranks outside 1 to 6 do nothing.
		case 1:
				break;
		case 2:
			disPoseBuy (2, 120);
				break;
		case 3:
			disPoseBuy (3, 160);

				break;
		case 4:
			disPoseBuy (4, 200);

				break;
		case 5:
			disPoseBuy (5, 250);

			break;
		case 6:
			disPoseBuy (6, 300);

				break;
		default:
				break;
		}
	}
		
	/// <summary>
	/// 载入关卡
	/// 已完成关卡判断
	/// </summary>
	public void LoadScenes(int sceneNum)
	{
		// Scene N can be loaded only when key N-1 is true, so scene 1 depends on key "0", which is
		// unlocked by default. Numbers outside 1 to 15 do nothing.
		if (sceneNum <= 0) {
			return;
		}
		if (sceneNum >= 1 && sceneNum <= 15) {
			_sceneLoad.TryGetValue ((sceneNum - 1).ToString(), out isDone);
			if (isDone) {
				SceneManager.LoadScene (sceneNum);
				// Always uses the player1 prefab. The chosen skin is applied through texture2d
				// instead.
				CreatePlayer ("player1");
				if (victoryObj.activeSelf) {
					victoryObj.SetActive (false);
				}
				if (overObj.activeSelf) {
					overObj.SetActive (false);
				}
			}
			else{
				StartCoroutine ("TextTiShi", "尚未解锁！");
			}
		}
	}

	//提示
	IEnumerator TextTiShi(string data)
	{
		// The text is cleared after one second. With overlapping calls, each call clears the text
		// when its own second ends.
		textTiShi.text = data;
		yield return new WaitForSeconds (1f);
		textTiShi.text = string.Empty;
	}
		
	//点击回到主页
	public void OnHomeClick(bool t)
	{
		victoryObj.SetActive (false);
		overObj.SetActive (false);
		loadingPanel.SetActive (true);
		// The loading panel is hidden again 0.3 seconds later by loadingActive.
		Invoke ("loadingActive", 0.3f);
		SceneManager.LoadScene (0);
		levelShow = t;
	}

	//实例化角色
	void CreatePlayer(string name)
	{

		// A player is spawned only if none exists yet. Later calls return early, so a skin change
		// does not affect an existing player.
		if (player == null) {
			player = Instantiate (Resources.Load<GameObject> ("Prefabs/" + name), new Vector3 (-2f, 2.5f, 0), Quaternion.identity);
			SpriteRenderer spriteRender = player.GetComponent<SpriteRenderer> ();
			// The sprite covers the whole texture, with its pivot at the center.
			Sprite sprite = Sprite.Create (texture2d, new Rect ( 0, 0, texture2d.width, texture2d.height), new Vector2 (0.5f, 0.5f));
			spriteRender.sprite = sprite;
		} else {
			return;
		}
		DontDestroyOnLoad (player);	

		player.SetActive (true);

		player.GetComponent<Rigidbody2D>().simulated = true;
	}

	//点击下一个关卡
	public void OnNextClick(int num)
	{
		// Numbers above 15 go back to scene 0 instead of loading a level.
		if (num > 15) {
			num = 0;
			StartCoroutine ("TextTiShi", "恭喜通关！");
			SceneManager.LoadScene (0);
		} else {
			LoadScenes (num);
		}
		victoryObj.SetActive (false);
		overObj.SetActive (false);
		loadingPanel.SetActive (true);
		Invoke ("loadingActive", 0.3f);
	}

	//保存游戏数据
	public void SaveData(int num)
	{
		// Keys 0 to num become true and all others false. For example, SaveData(3) unlocks keys 0
		// to 3, so scenes 1 to 4 can load. A lower num relocks higher levels.
		for (int i = 0; i < 15; i++) {
			if (i <= num) {
				_sceneLoad[i.ToString()] = true;
			} else {
				_sceneLoad [i.ToString()] = false;
			}
		}
		//保存数据
		string jsonData = LitJson.JsonMapper.ToJson (_sceneLoad);
		File.WriteAllText (filePath, jsonData,System.Text.Encoding.UTF8);
	}

	//临时 每通过一个关卡+10钻石
	public void addDmin()
	{
		// Adds 10 diamonds on each call.
		PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") + 10);
	}

	public void mediaButtonClick(){
		InterstitialPlay (1);
	}

	//播放插屏
	//num决定播放哪种插屏
	public void InterstitialPlay(int num)		//如果num=0播放大banner，num=1播放插屏
	{
		// Sets the static field ggTp on the current Android activity, then calls showInterstitial
		// on it. The AndroidJavaClass bridge works only on Android.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
			{
				jo.SetStatic("ggTp",num);
				jo.Call ("showInterstitial");
			}
		}
	}

	public void BannerPlay()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
			{
				// BannerPlay always passes 0 in ggTp before calling showBanner.
				jo.SetStatic("ggTp",0);
				jo.Call ("showBanner");
			}
		}
	}

	public void exit()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
			{
				jo.Call ("exit");
			}
		}
	}
}
