using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Teleport point: moves the player to reference, optionally only if an item is held.
/// </summary>
public class PlayerMove : MonoBehaviour {

	new Camera camera;
	public GameObject reference;
	GameObject player;
	Vector3 tempTransform;
	static GameObject GameMessages;

	public bool needItemToPass;
	public GameObject itemToPass;

	[Multiline]
	public string infoString;
	
	//для Fade эффекта
	Image faderImage;
	GameObject faderImg;
	AudioSource source;
	
	public float fogDensityFactor = 0.5f;
	
	public static PlayerMove Instance { get; private set; }
	void Awake () {
		
		Instance = this;
		GameMessages = GameObject.Find ("TopMessage");
		
	}


	void Start () {
		
		player = GameObject.Find("Player");
		
		faderImage = GameObject.Find("FaderImage").GetComponent<Image>();
		faderImg = GameObject.Find("FaderImage");
		faderImage.color = new Color(0,0,0,0f);
		source = GetComponent<AudioSource>();
		camera = player.GetComponentInChildren<Camera>();		
		
	}
		
	
	void doAction(){
		
		// While returnTempPosition is set, the action returns the player to the stored position
		// instead.
		if ( !PlayerStats.Instance.returnTempPosition)
		{  //Если флаг возврата в начальную позицию не установлен, то сохраняем временую трансформу игрока.			

		if (itemToPass!=null)
			{  //Если для передвижения необходим предмет то проверяем его содержимое перед инвентаре
				// Items are matched by the held item's object name, so renaming it breaks the
				// check.
				if (PlayerStats.Instance.items.Contains (itemToPass.name))
				{  //Если в инвентаре есть необходимый для передвижения предмет
					
					PlayerStats.Instance.tempTransform = player.transform.position;
					player.transform.position=reference.transform.position;
					// Clears this point's own text, which only told of the missing item.
					infoString=string.Empty;
				}
				else
				{ //Показыаем информацию о том для передвижения необходим определенный предмет
				GameMessages.SendMessage ("ActionOn", LanguageManager.Instance.Get(infoString));
				}
		}
		else
		{//Если переход без ограничения по предмету.
			PlayerStats.Instance.tempTransform = player.transform.position;
			if (source != null)
			{
				source.Play();
			}
			StartCoroutine(FadeFlash());
			player.transform.position=reference.transform.position;
			Debug.Log("player.transform.position" + player.transform.position + ";" + "reference.transform.position" + reference.transform.position );
		}
		}
		else
		{ //Если флаг установлен, то выполняем возврат.		
			player.transform.position = PlayerStats.Instance.tempTransform;
		}
		
	}
	void endAction(){
		
		GameMessages.SendMessage ("ActionOff");
		
	}

	/// <summary>
	/// Fades from full to zero over about two seconds at 0.5 per second, darkening red along with
	/// alpha.
	/// </summary>
	IEnumerator FadeFlash() {
		float f = 1.0f;

		//Это FadeFlash через яркость (sprite)
		while(f >= 0.0f){
			Color c = faderImage.color;
			
			c.a = f;
			c.r = f;
			
			faderImage.color = c;
			
			yield return null;
			f -= (0.5f) * Time.deltaTime;
		}
		
	}
	
}
