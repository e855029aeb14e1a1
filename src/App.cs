using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]	
public class App : Model {
    //----------------------------------------------------------------
    //	config data
    //----------------------------------------------------------------
    public SaveProfile saveMyProfile;
    public int maxPics;
    public int maxLetters;
    public int maxWordLetters;
    public int coinsPerLetter;
    public int numRightWord;
    public int gemsPerNumRightWord;
    public int gemsPerTask;
    public float removeLettersAreProcent;
    public float alphaOnPowerupDisabled;
    public int coinsPerFriend;
    public int gemsForLoginFacebook;

    public string shareLink;
    public string shareTitle;
    public string shareDesc;

    public string moreGamesUrl;
    public Texture2D moreGamesTexture;

    public string shareScreenTitle;
    public string shareScreenDesc;

    public string shareProgressTitle;
    public string shareProgressDesc;

    public Pic[] pics;
    public Domain[] domains;
    public Word[] words;
    public Level[] levels;
    public Lang[] lang;
    public string[] letters;
    public string[] include_letters;
    public Powerup[] powerups;

    public Profile myProfile;
    public Ui ui;
    public WheelSegment[] wheel_segments;
    public Task[] tasks;
    public UserReturn[] userReturn;
    public Notification[] notifications;
    public BankItem[] bankCoinsItems;
    public BankItem[] bankGemsItems;
    public BankItem[] extraPackages;
    public MoreGamesItem[] endGamesMoreItems;

    public TaskLevel[] task_levels;
    public BankItem skipLevel;

    public bool gameOver;
    public bool gameOverWin;
    public bool isSync;
    public bool firstTimePW;

    public string SELECTED_PW;

    public static bool IS_SOUND = true;
    public static bool IS_MUSIC = true;

    public GameObject sndClick;
    public GameObject sndAch;
    public GameObject sndEndGame;
    public GameObject sndWrong;
    public GameObject sndLetter;

    public static string REWARD_PW = "App.REWARD_PW";

    public static App Instance;

    public App() : base() {
    }

    public void Setup (){
        Instance = this;
        saveMyProfile = new SaveProfile();
        saveMyProfile.SetSaveDataName ("MY_PROFILE_SAVE_DATA");
    }

    public void SaveData(){
        this.saveMyProfile.CopyFrom(this.myProfile);
        this.saveMyProfile.Save ();
    }

    public void LoadData(){
        if(this.saveMyProfile.Load ()){
            this.myProfile.CopyFrom (this.saveMyProfile);
        }
    }

    //----------------------------------------------------------------
    //	aux functions config data
    //----------------------------------------------------------------
    /**
     * Obtiene el level por ID
     * @param levelID
     * @return el level
     */
    public Level GetLevelByID(int levelID) {
        for (int i = 0; i < this.levels.Length; i++) {
            if(levels[i].id == levelID) {
                return this.levels [i];
            }
        }
        return null;
    }
    /**
     * Obtiene la palabra por ID
     * @param wordID
     * @return la palabra
     */
    public Word GetWordByID(string wordID) {
        for (int i = 0; i < this.words.Length; i++) {
            if(words[i].id == wordID) {
                return this.words [i];
            }
        }
        return null;
    }
    /**
     * Obtiene el domain por ID
     * @param domainID
     * @return el domain
     */
    public Domain GetDomainById(string domainID) {
        for (int i = 0; i < this.domains.Length; i++) {
            if(domains[i].id == domainID) {
                return this.domains [i];
            }
        }
        return null;
    }
    /**
     * Obtiene la foto por ID
     * @param el picID
     * @return la foto
     */
    public Pic GetPicById(string picID) {
        for (int i = 0; i < this.pics.Length; i++) {
            if(pics[i].id == picID) {
                return this.pics [i];
            }
        }
        return null;
    }
    /**
     * Obtiene una textura de una foto
     * @param pics el array de fotos
     * @return una textura con la foto
     */
    public Texture2D[] GetTexturesFromPics(Pic[] pics) {
        Texture2D[] textures = new Texture2D[pics.Length];
        for (int i = 0; i < pics.Length; i++) {
            textures[i] = pics[i].texture;
        }
        return textures;
    }
    /**
     * Obtiene una letra de un key
     * @param keys array de keys
     * @return array de letras en el formato de string
     */
    public string[] GetLettersFromKeys(Key[] keys) {
        string[] letters = new string[keys.Length];
        for (int i = 0; i < keys.Length; i++) {
            letters[i] = keys[i].letter;
        }
        return letters;
    }
    /**
     * Observa si un array de keys serón visibles
     * @param keys array de keys
     * @return array de keys boleanos y validos
     */
    public bool[] GetLettersVisibiltityFromKeys(Key[] keys) {
        bool[] visibilities = new bool[keys.Length];
        for (int i = 0; i < keys.Length; i++) {
            visibilities[i] = keys[i].visible;
        }
        return visibilities;
    }
    /**
     * Observa si a una array de keys se les pulsa o no
     * @param keys array de keys
     * @return array de keys boleanos y validos
     */
    public bool[] GetLettersSelectStateFromKeys(Key[] keys) {
        bool[] visibilities = new bool[keys.Length];
        for (int i = 0; i < keys.Length; i++) {
            visibilities[i] = keys[i].select;
        }
        return visibilities;
    }

    /**
     * Retorna la posicion del array de las keys de la palabra donde no hay ninguna letra
     * @return pos de la podición de la key
     */
    public int GetEmptyWordKeyPos() {
        for (int i = 0; i < this.myProfile.wordKeys.Length; i++) {
            if (this.myProfile.wordKeys[i].letter == string.Empty) {
                return i;
            }
        }
        return -1;
    }


    /**
     * Obtiene la posicion de la lletra del array de keys
     * @param letter string de la letra
     * @return lista de las posiciones del array
     */
    public List<int> GetKeyPosByLetter(string letter) {
        List<int> pos = new List<int>();
        for (int i = 0; i < this.myProfile.keys.Length; i++) {
            if (this.myProfile.keys[i].visible && this.myProfile.keys[i].letter == letter) {
                pos.Add(i);
            }
        }
        return pos;
    }
    /**
     * Obtiene la posicion de la letra de la palabra del array de wordKeys
     * @param letter string de la letra
     * @return lista de las posiciones del array
     */
    public List<int> GetWordKeyPosByLetter(string letter) {
        List<int> pos = new List<int>();
        for (int i = 0; i < this.myProfile.wordKeys.Length; i++) {
            if (!this.myProfile.wordKeys[i].blocked && this.myProfile.wordKeys[i].letter != string.Empty && this.myProfile.wordKeys[i].letter == letter) {
                pos.Add(i);
            }
        }
        return pos;
    }
    /**
     * Obtiene el powerUp associado con el ID
     * @param ID string del ID have_more_letter, remove_letter, real_help_me, draft_notebook
     * @return int de la posicion del array
     */
    public int GetPowerUpById(string ID){
        for (int i = 0; i < this.powerups.Length; i++) {
            if (powerups[i].id == ID) {
                return i;
            }
        }
        return -1;
    }
    //----------------------------------------------------------------
    //	game functions
    //----------------------------------------------------------------
    /**
     * Resetea las variables del profile
     */
    public void Reset() {
        this.myProfile.hasWindow = true;
        Event.CLICK_ENABLED = true;
        this.myProfile.selectMode = false;
    }
    /**
     * Obtiene un level aleatorio
     * @param newRnd bool de si se elige un nuevo level aleatorio o no
     * @return el level
     */
    public Level GetRandomLevel(bool newRnd) {
        if (this.myProfile.rndLevel == -1 || newRnd) {
            this.myProfile.rndLevel = Utils.Random(0, this.levels.Length);
        }
        return this.levels[this.myProfile.rndLevel];
    }

    /**
     * vuelve a al cambiar de level
     * @param _param posicion del level a cambiar o el ID del level
     * @param newRnd si es random o no
     */
    public void ChangeLevel(int _param, bool newRnd = false) {
        this.myProfile.level = _param;
        this.firstTimePW = true;
        Level level = this.GetLevelByID(this.myProfile.level);
        if (level == null) {
            level = new Level();
            Level rndInfo = this.GetRandomLevel(newRnd);
            level.id = rndInfo.id;
            level.words = rndInfo.words;	
        } 
        Word word = this.GetWordByID(level.words[0]);
        this.myProfile.crrWord = new Word();
        this.myProfile.crrWord.domain = word.domain;
        this.myProfile.crrWord.pics = word.pics;
        this.myProfile.crrWord.title = word.GetTitle();
        this.myProfile.crrWord.rows = word.rows;

        Domain domain = this.GetDomainById(this.myProfile.crrWord.domain);
        this.myProfile.crrDomain = new Domain();
        this.myProfile.crrDomain.title = domain.title;
        this.myProfile.crrDomain.id = domain.id;


        if (this.myProfile.crrPics != null) {
            for (int i = 0; i < this.myProfile.crrPics.Length; i++) {
                this.myProfile.crrPics[i].texture = null;
            }
        }

        this.myProfile.crrPics = new Pic[this.maxPics];
        for (int i = 0; i < this.maxPics; i++) {
            Pic picInfo = this.GetPicById(this.myProfile.crrWord.pics[i]);
            Pic picObject = new Pic();
            picObject.id = picInfo.id;
            picObject.src = picInfo.src;
            picObject.texture = Resources.Load ("pics/" + picObject.src) as Texture2D;
            this.myProfile.crrPics[i] = picObject;
        }
        //El nmero de letras
        Utils.ShuffleArray(this.letters);
        Key[] tmpKeys = new Key[this.maxLetters];
        for (int i = 0; i < this.maxLetters; i++) {
            tmpKeys[i] = new Key();
            tmpKeys[i].visible = true;
            tmpKeys[i].letter = this.letters[i];
            tmpKeys[i].blocked = false;
            tmpKeys[i].goesTo = -1;
        }
        Utils.ShuffleArray (tmpKeys);
        //Letras random a incluir
        Utils.ShuffleArray(this.include_letters);
        int start = 0;
        if (this.myProfile.crrWord.title.Length != this.maxWordLetters) {
            tmpKeys[0].letter = this.include_letters[0];
            start = 1;
        }
        for (int i = 0; i < this.myProfile.crrWord.title.Length; i++) {
            tmpKeys [start + i].letter = this.myProfile.crrWord.title.Substring (i, 1);
        }
        Utils.ShuffleArray (tmpKeys);
        this.myProfile.keys = tmpKeys;

        this.myProfile.wordKeys = new Key[this.myProfile.crrWord.title.Length];
        for (int i = 0; i < this.myProfile.wordKeys.Length; i++) {
            Key key = new Key ();
            key.letter = string.Empty;
            key.visible = false;
            key.select = false;
            key.comesFrom = -1;
            this.myProfile.wordKeys[i] = key;
        }
        Utils.ShuffleArray (this.myProfile.wordKeys);



        for (int i = 0; i < this.myProfile.powerups.Length; i++) {
            this.myProfile.powerups[i].numUse = this.powerups[i].maxUse;
            this.myProfile.powerups[i].numRealUse = 0;
        }
    }
    /**
     * Carga la configuracion desde un recurso JSON
     * @param _path ruta del recurso
     */
    public void LoadConfig(string _path) {
        JsonUtility.FromJsonOverwrite (Resources.Load<TextAsset> (_path).text, this);
    }
    /**
     * Va cambiando el lenguage
     * @param _lang esta en formato eng o esp
     */
    public void ChangeLanguage(string _lang) {
        JsonUtility.FromJsonOverwrite (Resources.Load<TextAsset> ("langs/" + _lang).text, this);
    }
    /**
     * averigua si el PW del ID es gratuito y que se ha hecho solo una vez
     * @return true o false
     */
    public bool IsPwLastTime(string ID) {
		int pos = this.GetPowerUpById (ID);
		Powerup powerUp = this.powerups[pos];
		PowerupProfile powerupProfile = this.myProfile.GetPowerupById(ID);
		if (powerUp.lastTimeFree && powerupProfile.numRealUse != 0) {
			return true;
		} 
		return false;
	}
	//----------------------------------------------------------------
	//	powerup functions
	//----------------------------------------------------------------
	/**
     * Observa si se puede obtener el dinero 
     * @param ID Del PW
     * @return true o false
     */
	public bool CkeckPowerupCost(string ID) {
		int pos = this.GetPowerUpById (ID);
		Powerup powerUp = this.powerups[pos];
		int coins = powerUp.coins;
		int gems = powerUp.gems;

		if (this.IsPwLastTime (ID)) {
			return true;
		}

		if (this.myProfile.coins >= coins && this.myProfile.gems >= gems) {
			return true;
		} else {
			return false;
		}
	}
    /**
     * Observa si el jugador se ha ganado dinero o no
     */
	public void GetWinPrize() {

		this.myProfile.lastWin = this.myProfile.crrWord.title.Length;

		if (this.myProfile.numWin >= this.numRightWord) {
			if (this.gemsPerNumRightWord > 0) {
				this.myProfile.lastGemsWin = this.gemsPerNumRightWord;
			}
			this.myProfile.numWin = 0;
		}
	}
	/**
	 * Comprueba si el jugador a resuelto el puzzle
	 */
	public void CheckSolution() {
		int len = 0;
		string word = this.myProfile.crrWord.title;
		for (int i = 0; i < this.myProfile.wordKeys.Length; i++) {
			Key key = this.myProfile.wordKeys[i];
			if (key.letter != string.Empty) {
				len++;
			}
		}
		this.gameOver = false;
		if (len == word.Length) {
			this.gameOver = true;
            this.gameOverWin = true;
            for (int i = 0; i < this.myProfile.wordKeys.Length; i++) {
                Key key = this.myProfile.wordKeys[i];
                if (key.letter != word.Substring(i, 1)) {
                    this.gameOverWin = false;
                    break;
                }
			}
            if (this.gameOverWin) {
                CheckTasks();
            }
        }
    }

    /**
     * Obtiene los datos de la tarea en al variable global entes de chequearla por ID
     * @param id ID de la tarea
     * @param end si se ha realiado el nivel entero 
     * @param win numero de levels realizados
     * @return ProfileTask
     */
    public TaskProfile SetTaskProgress(string id, bool end = false, int win = 0) {
        TaskProfile profileTask = this.myProfile.GetProfileTaskById(id);
        Task task = this.GetTaskByID(id);
        profileTask.Check_Expired(task);
        profileTask.SetProgress(task, end, win);
        return profileTask;
    }

    /**
     * Actualiza el progreso de la tarea de palabras en dias
     */
    public void Set_WORDS_IN_DAYS() {
        TaskProfile task = this.myProfile.GetProfileTaskById(Task.WORDS_IN_DAYS);
        this.SetTaskProgress(Task.WORDS_IN_DAYS, false, task.progress + 1);
    }

    /**
     * Actualiza el progreso de la tarea de palabras del mismo domain
     */
    public void Set_WORDS_SAME_DOMAIN() {
        string id = this.myProfile.crrDomain.id;
        DomainProfile profileDomain = this.myProfile.GetDomainById(id);
        Task task = this.GetTaskByID(Task.WORDS_SAME_DOMAIN);
        bool added = profileDomain.SetProgress(task.words);
        this.SetTaskProgress(Task.WORDS_SAME_DOMAIN, false, profileDomain.numWin);
        if (added){
            this.SetTaskProgress(Task.WORDS_SAME_DOMAIN, true, profileDomain.numWin);
        }
    }

    /**
     * Actualiza el progreso de la tarea de palabras que empiezan por la misma letra
     */
    public void Set_WORDS_STARTS_SAME_LETTER() {
        string firstLetter = this.myProfile.crrWord.GetFirstLeter();
        WordProfile profileWord = this.myProfile.GetWordSameFirstLetter(firstLetter);
        Task task = this.GetTaskByID(Task.WORDS_STARTS_SAME_LETTER);
        bool added = profileWord.SetProgress(task.words);
        this.SetTaskProgress(Task.WORDS_STARTS_SAME_LETTER, false, profileWord.numWin);
        if (added){
            this.SetTaskProgress(Task.WORDS_STARTS_SAME_LETTER, true, profileWord.numWin);
        }
    }

    /**
     * Actualiza el progreso de la tarea de palabras con el mismo numero de letras
     */
    public void Set_WORDS_SAME_NUMBER_LETTERS() {
        int length =  this.myProfile.crrWord.GetLength();
        WordProfile profileWord = this.myProfile.GetWordSameLength(length);
        Task task = this.GetTaskByID(Task.WORDS_SAME_NUMBER_LETTERS);
        bool added = profileWord.SetProgress(task.words);
        this.SetTaskProgress(Task.WORDS_SAME_NUMBER_LETTERS, false, profileWord.numWin);
        if (added){
            this.SetTaskProgress(Task.WORDS_SAME_NUMBER_LETTERS, true, profileWord.numWin);
        }
    }

    public Task GetTaskByID(string id) {
        for (int i = 0; i < this.tasks.Length; i++) {
            if (this.tasks[i].id == id) {
                return this.tasks[i];
            }
        }
        return null;
    }

    public void CheckTasks() {
        this.Set_WORDS_IN_DAYS();
        this.Set_WORDS_SAME_DOMAIN();
        this.Set_WORDS_STARTS_SAME_LETTER();
        this.Set_WORDS_SAME_NUMBER_LETTERS();
    }

    /**
     * Busca un paquete por su ID
     * @param ID string de el paquete a buscar
     * @return el paquete
     */
    public BankItem SearchPackage(string ID) {
        for (int i = 0; i < this.bankCoinsItems.Length; i++) {
            BankItem bankItem = this.bankCoinsItems[i];
            if(bankItem.id == ID) {
                return this.bankCoinsItems[i];
            }
        }
        for (int i = 0; i < this.bankGemsItems.Length; i++) {
            BankItem bankItem = this.bankGemsItems[i];
            if(bankItem.id == ID) {
                return this.bankGemsItems[i];
            }
        }
        for (int i = 0; i < this.extraPackages.Length; i++) {
            BankItem bankItem = this.extraPackages[i];
            if(bankItem.id == ID) {
                return this.extraPackages[i];
            }
        }

        return null;
    }
}
