using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Singleton holding hero upgrade levels; each setter pushes the value to the character, raises its
/// event and saves.
/// </summary>
public class CharParameters_Kostil : MonoBehaviour {
	/// <summary>
	/// Set in Awake; other scripts read it from their Start, so this Awake must already have run.
	/// </summary>
	public static CharParameters_Kostil inst;		//Статическая ссылка на самого себя
	
	public GTAThirdPersonCharacter tpc;			//Ссылка на управление игроком
	public CharLife clf;						//Ссылка на жизни игрока
	
	/// <summary>
	/// The last_ fields hold the values last written to PlayerPrefs, letting SaveParams write only
	/// what changed.
	/// </summary>
	int lastUpgradePoints;						//Последний повысившии чих
	float last_max_speed;                       //Последнее значение быстрого изменения
    float last_max_strangth;                    //Последний выше й сила
    float last_max_stamina;                     //Последнее значение прочности
    float last_max_health;                      //Последний выше здоровья
	
	
	[System.Serializable]
    public class EventChangeIntValue : UnityEvent<int> { }
    //Событие изменения значения целого числа (1-е число)
    [HideInInspector]
    public EventChangeIntValue onChangeExpirence = new EventChangeIntValue();
    [HideInInspector]
    public EventChangeIntValue onChangeMoney = new EventChangeIntValue();
	
    //Событие изменения дробного значения (1-е число)
	[System.Serializable]
    public class EventChangeFloatValue : UnityEvent<float> { };
    [HideInInspector]
    public EventChangeFloatValue onChangeMax_speed = new EventChangeFloatValue();
    [HideInInspector]
    public EventChangeFloatValue onChangeMax_strangth = new EventChangeFloatValue();
    [HideInInspector]
    public EventChangeFloatValue onChangeMax_stamina = new EventChangeFloatValue();
    [HideInInspector]
    public EventChangeFloatValue onChangeMax_maxHealth = new EventChangeFloatValue();
	
	
	
	
	
	
	
	//ПАРАМЕТРЫ ГЕРОЯ------------------------------------------------------------------------
    //-------------------------------------------------------------------------------------
	
	int upgradePoints;          //Чи повышения (То что было в экспе, теперь является бонусом)
	                            //Вместо экспы, используются очки повышения
	//ТЕКУЩИЙ ОПЫТ
	public int Expirence
	{
		get
		{
			// Experience, level and gold live in AchievementsManager; this class only forwards
			// them.
			return AchievementsManager.CurrentXP;
		}		
	}
	//Очки повышения
	public int ExpirencePoints
	{
		get
		{
			return upgradePoints;
		}
		set
		{
			upgradePoints = value;
			onChangeExpirence.Invoke(value);
			//ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
			SaveParams();
		}
	}
	//ТЕКУЩИЙ УРОВЕНЬ
	public int Level
	{
		get 
		{
			return AchievementsManager.CurrentLvl;
		}
	}
	//ДЕНЬГИ
	public int Money
	{
		get 
		{
			return AchievementsManager.CurrentGold;
		}
		set
		{
			// Passes the difference to AddGold, so assigning 300 while holding 500 adds -200.
			AchievementsManager.AddGold(value - AchievementsManager.CurrentGold);
			onChangeMoney.Invoke(AchievementsManager.CurrentGold);
			//ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
			SaveParams();
		}
	}
	
	
	//МАКСИМАЛЬНАЯ СКОРОСТЬ
    float max_speed = 1; //Устнавливаем по умолчанию (Используется для огруггления до 0.1)

    public float Max_speed
    {
        get
        {
            return max_speed;
        }
        set
        {
            max_speed = value;
            // Animation speed grows with the square root of the bonus: max_speed 3 gives 1 +
            // sqrt(1) = 2.
            tpc.m_AnimSpeedMultiplier = 1 + Mathf.Sqrt((max_speed - 1) / 2);//Change animation speed
            onChangeMax_speed.Invoke(max_speed);
            //ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
            SaveParams();
        }
    }
    //Высшая сила
    float max_strangth = 1; //Устанавливаем по умолчанию (Используется для огруггления до 0.1)

    public float Max_strangth
    {
        get
        {
            return max_strangth;
        }
        set
        {
            max_strangth = value;
            tpc.strangthParam = max_strangth;//Устанавливаем силу уровень
            onChangeMax_strangth.Invoke(value);
            //ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
            SaveParams();
        }
    }
    //МАКСИМАЛЬНАЯ ПРОЧНОСТЬ
    float max_stamina = 1; //Устанавливаем по умолчанию (Используется для огруггления до 0.1)

    public float Max_stamina
    {
        get
        {
            return max_stamina;
        }
        set
        {
            max_stamina = value;
            tpc.staminaParam = max_stamina;//Устанавливаем прочность уровень
            tpc.staminaMaxParam = max_stamina;
            onChangeMax_stamina.Invoke(value);
            //ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
            SaveParams();
        }
    }
    //МАКСИМАЛЬНОЕ ЗДОРОВЬЕ
    float max_health = 1; //Устанавливаем по умолчанию (Используется для огруггления до 0.1)

    public float Max_health
    {
        get
        {
            return max_health;
        }
        set
        {
            max_health = value;
            // Each 1.0 of max_health is 100 hit points, so 1.3 gives 130; the player is also
            // healed to full.
            clf.MaxHealth = max_health * 100;//Уработать уровень здоровья
            clf.RestoreHealth();//Исцелить игрока
            onChangeMax_maxHealth.Invoke(value);
            //ВЫЗЫВАЕМ СОХРАНЕНИЕ ПАРАМЕТРОВ
            SaveParams();
        }
    }
	
	//СОХРАНЯЕМЫЕ ПАРАМЕТРЫ ПЕРСОНАЖА------------------------------------------------------------------------
	//------------------------------------------------------------------------	
	string charName = "WhiteMan";   //Отключены может у других персонажей они будут свои
    //ЗАГРУЗЧИК ПАРАМЕТРОВ
    void LoadParams()
    {
		//ЗАГРУЗЧИК ПАРАМЕТРОВ БУДЕТ ЗАГРУЖАТЬ ПАРАМЕТРЫ ИЗ ПАМЯТИ
        upgradePoints = PlayerPrefs.GetInt("expirencePoints" + charName);
        // Missing keys read as 0 and are clamped up to 1, the base value of every parameter.
        max_speed = Mathf.Clamp(PlayerPrefs.GetFloat("max_speed" + charName), 1, 5);
        max_strangth = Mathf.Clamp(PlayerPrefs.GetFloat("max_strangth" + charName), 1, 10);
        max_stamina = Mathf.Clamp(PlayerPrefs.GetFloat("max_stamina" + charName), 1, 5);
        max_health = Mathf.Clamp(PlayerPrefs.GetFloat("max_health" + charName), 1, 1000);
    }
    //Сохранение параметров
    void SaveParams()
    {
        // SaveParams runs every second from InvokeRepeating, so only changed values are written
        // and flushed.
        bool modify = false;

        if (upgradePoints != lastUpgradePoints)
        {
            lastUpgradePoints = upgradePoints;
            PlayerPrefs.SetInt("expirencePoints" + charName, upgradePoints);//Сохранение
            modify = true;
        }
        if (max_speed != last_max_speed) { last_max_speed = max_speed; PlayerPrefs.SetFloat("max_speed" + charName, max_speed); modify = true; }
        if (max_strangth != last_max_strangth) { last_max_strangth = max_strangth; PlayerPrefs.SetFloat("max_strangth" + charName, max_strangth); modify = true; }
        if (max_stamina != last_max_stamina) { last_max_stamina = max_stamina; PlayerPrefs.SetFloat("max_stamina" + charName, max_stamina); modify = true; }
        if (max_health != last_max_health) { last_max_health = max_health; PlayerPrefs.SetFloat("max_health" + charName, max_health); modify = true; }
        //ЕСЛИ КАКОЙ_ТО ПАРАМЕТР ИЗМЕНЯЛСЯ
        if (modify)
        {
            PlayerPrefs.Save();   
        }

    }
	//Служит для принудительного сохранения
    public void ForceToSave()
    {
        SaveParams();
        // Flushes even when SaveParams found nothing new.
        PlayerPrefs.Save();
		
    }	
	
    //ПОВЫШЕНИЕ УРОВНЯ---------------------------------------------------		

    //Получение общего опыта
    public void AddExp(int count) {

        AchievementsManager.AddXP(count);

    }
    
    /// <summary>
    /// AddExp(0) adds no experience; each level-up grants 2 upgrade points.
    /// </summary>
    void AchievementsManager_OnLevelUp(int level)
    {
        AddExp(0);
        //ПЕРСОНАЖУ ДАЕМ 2 ОЧКА ПРОКАЧКИ
        upgradePoints += 2;
        onChangeExpirence.Invoke(upgradePoints);
        // Saves directly, since upgradePoints is changed through its field and not the
        // ExpirencePoints setter.
        SaveParams();
    }



	
    void Update()
    {
        // Pressing O in any build adds 500 experience.
        if (Input.GetKeyDown(KeyCode.O))
        {
            AddExp(500);
        }
    }


	// Use this for initialization
	void Awake () {
        tpc = GetComponent<GTAThirdPersonCharacter>();
        clf = GetComponent<CharLife>();
        inst = this;
        //ЗАГРУЗЧИК ПАРАМЕТРОВ
        LoadParams();
        //НАЧАЛЬНЫЕ НАСТРОЙКИ ПАРАМЕТРОВ
        if (tpc)
        {
            tpc.staminaParam = max_stamina;
            tpc.staminaMaxParam = max_stamina;
            tpc.strangthParam = max_strangth;
            tpc.m_AnimSpeedMultiplier = 1 + Mathf.Sqrt((max_speed - 1) / 2);
        }
        if (clf)
        {
            clf.MaxHealth = max_health * 100;
            clf.RestoreHealth();
        }
        //Подключимся к сообщению для повышения уровня
        AchievementsManager.OnLevelUp += AchievementsManager_OnLevelUp;

        //СОХРАНЕНИЕ ПАРАМЕТРОВ В ПАМЯТЬ
        InvokeRepeating("SaveParams", 10, 1);
	}

    void OnDestroy()
    {
        AchievementsManager.OnLevelUp -= AchievementsManager_OnLevelUp;
    }
}
