/*
 * Holds game-wide state that survives scene loads: the chosen player and opponent countries,
 * per-country sprites and colours, the menu camera and its audio listener, and the link to the
 * tournament. Other scripts reach it through the static GetInstance. Update restores the menu
 * lightmaps while in the menu, plays menu music shortly after returning to the menu, and counts
 * down until an ad may be shown. EnableMenuCamera and DisableMenuCamera switch inMenu, which
 * controls the lightmap restore.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameSession : MonoBehaviour
{
    /// <summary>
    /// The single live instance; the most recently enabled GameSession takes this slot.
    /// </summary>
    private static GameSession s_Instance;

    public int opponentCountry;
    public int playerCountry;

    public Camera menuCamera;

    public Material[] materialsColourA;
    public Material[] materialsColourB;

    public TournamentProgress tournamentObject;

    public Sprite[] countrySprites = new Sprite[32];
    public Sprite[] mascotHeadSprites = new Sprite[32];

    public Color[] countryColoursA = new Color[32];
    public Color[] countryColoursB = new Color[32];

    public AudioClip menuMusicSFX;

    private bool inMenu = true;

    /// <summary>
    /// A negative value means no music is pending. EnableMenuCamera sets it to 0.5, and Update
    /// plays the clip once it drops below zero.
    /// </summary>
    public float timeUntilMenuMusic = -1.0f;

    /// <summary>
    /// Seconds that must pass between ads. The countdown in Update stops at zero, and
    /// EnableMenuCamera resets it after each ad shown.
    /// </summary>
    private float timeBetweenAds = 120.0f;
    private float timeUntilNextAd = 120.0f;

    /// <summary>
    /// Copy of the scene's lightmaps taken in Start, used to put them back when the menu has none.
    /// </summary>
    private LightmapData[] menuLightmaps = new LightmapData[1];

    void OnEnable()
    {
        // Check if an instance already exists, then destroy the old one.
        if (s_Instance != null && s_Instance != this)
        {
            // The older instance is destroyed rather than this one, so the newest copy and its
            // inspector settings become the live one.
            DestroyObject(s_Instance.gameObject);
            s_Instance = null;
        }

        s_Instance = this; //initialize static object       
        DontDestroyOnLoad(this.gameObject); // don't want a new instance on every scene

        timeUntilMenuMusic = -1.0f;

        if(Advertisement.isSupported)
        {

            timeUntilNextAd = timeBetweenAds;

            Debug.Log("Advertisement is supported");

            Advertisement.allowPrecache = true;
            Advertisement.Initialize ("YOUR_GAME_ID",false);
        }
        else
        {
            Debug.LogWarning("Advertisement not supported for platform");
        }
    }

    // Use this for initialization
    void Start()
    {
        if( menuCamera == null )
        {
            Debug.LogWarning("No menu camera associated with GameSession. Game may not function as intended!");
        }

        inMenu = true;

        if( tournamentObject == null )
        {
            Debug.LogError("No tournament hooked up to the GameSession. Cannot handle tournament lifetime or poll for information");
        }

        if(menuMusicSFX == null )
        {
            Debug.LogError("No menu music to trigger when returning from a level");
        }

        // Captured at scene start so the menu's lightmap set can be reapplied later.
        menuLightmaps = LightmapSettings.lightmaps;
    }

    // Update is called once per frame
    void Update()
    {
        if( inMenu && menuLightmaps.Length >0 )
        {
            // Reapplies the saved lightmaps only while in the menu, and only when the current set
            // is null or empty.
            if( LightmapSettings.lightmaps == null || LightmapSettings.lightmaps.Length<1)
            {
                LightmapSettings.lightmaps = menuLightmaps;
            }
        }

        if(timeUntilMenuMusic>=0.0f)
        {
            // Example: starting from 0.5, the clip plays on the first frame the value goes
            // negative; after that this branch stops running because the value stays below zero.
            timeUntilMenuMusic -= Time.deltaTime;

            if( timeUntilMenuMusic < 0.0f && menuMusicSFX!=null )
            {
                AudioSource.PlayClipAtPoint( menuMusicSFX, gameObject.transform.position, 0.3f );
            }
        }

        if(timeUntilNextAd > 0.0f)
        {
            timeUntilNextAd -= Time.deltaTime;
        }
    }

    void OnDestroy()
    {
        // Check if this is the instance. If so, null it out.
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    public static GameSession GetInstance()
    {
        return s_Instance;
    }

    public void DisableMenuCamera()
    {
        if( menuCamera )
        {
            menuCamera.enabled = false;
            AudioListener theListener = menuCamera.GetComponent<AudioListener>();

            if( theListener != null )
            {
                theListener.enabled = false;
            }
        }

        inMenu = false;
    }
    public void EnableMenuCamera()
    {
        inMenu = true;

        if( menuCamera )
        {
            menuCamera.enabled = true;
            AudioListener theListener = menuCamera.GetComponent<AudioListener>();
            
            if( theListener != null )
            {
                theListener.enabled = true;
            }

            // Music is only scheduled when a menu camera exists.
            timeUntilMenuMusic = 0.5f;
        }

        // An ad is shown only after the countdown has run out, so two returns to the menu within
        // 120 s show at most one ad.
        if(Advertisement.isSupported && Advertisement.isReady() && timeUntilNextAd<=0.0f)
        {
            Advertisement.Show();
            timeUntilNextAd = timeBetweenAds;
        }
    }
    public bool IsInMenu()
    {
        return inMenu;
    }

    public void SetOpponentCountry( int iCountry )
    {
        opponentCountry = iCountry;
        // Recolours the shared materials in place, so every object using them takes on the
        // opponent's colours: colour A goes to the first array and colour B to the second.
        for(int i=0; i<materialsColourA.Length; ++i)
        {
            if(materialsColourA[i] != null )
            {
                materialsColourA[i].color = GetColourForCountry(opponentCountry, true );
            }
        }

        for(int i=0; i<materialsColourB.Length; ++i)
        {
            if(materialsColourB[i] != null )
            {
                materialsColourB[i].color = GetColourForCountry(opponentCountry, false );
            }
        }
    }
    public int GetOpponentCountry()
    {
        return opponentCountry;
    }

    public void SetPlayerCountry( int iCountry, bool bPromptsTourneyReset )
    {
        playerCountry = iCountry;

        // The tournament reset is opt-in, so the country can be changed without losing progress.
        if( bPromptsTourneyReset && tournamentObject != null )
        {
            tournamentObject.ResetTournament();
        }
    }
    public int GetPlayerCountry()
    {
        return playerCountry;
    }

    public Sprite GetSpriteForCountry(int iCountry)
    {
        // Indexes outside 0..31 are clamped, e.g. -1 gives country 0 and 40 gives 31, matching the
        // 32-entry default arrays.
        iCountry = Mathf.Clamp(iCountry, 0, 31);

        return countrySprites[iCountry];
    }

    public Sprite GetMascotHeadSpriteForCountry(int iCountry)
    {
        iCountry = Mathf.Clamp(iCountry, 0, 31);

        return mascotHeadSprites[iCountry];
    }

    public Color GetColourForCountry(int iCountry, bool useColourA)
    {
        iCountry = Mathf.Clamp(iCountry, 0, 31);

        if (useColourA)
        {
            return countryColoursA[iCountry];
        }

        return countryColoursB[iCountry];
    }

    /// <summary>
    /// Forwards to the tournament; does nothing when no tournament is hooked up.
    /// </summary>
    public void ProgressToNextRound()
    {
        if(tournamentObject != null)
        {
            tournamentObject.ProgressToNextRound();
        }
    }
}
