/*
 * Draws the immediate-mode HUD: a centred playfield as wide as 0.7 times the screen height, black
 * masks and border art beside it, the score, a hit flash, and health and energy bars of 100 blips.
 * When no object tagged Player exists, it shows a game-over screen instead, and Update reloads the
 * current level while Enter is held. CropViewSides runs before DrawHealth and DrawEnergy because
 * it sets borderWidth, which places the bars.
 */
using UnityEngine;

public class TopScrollerGUI : MonoBehaviour
{
    public Font font;
    public Color textColour;
    public Texture healthBlip, energyBlip, emptyBlip, hitGradient, cropShadow, borderLeft, borderRight;

    private int score = 0;
    private GUIStyle style;
    private HealthHandler playerHealth;
    private TopScrollerGenerator playerEnergy;
    /// <summary>
    /// This is captured in Start, so a later screen resize does not change the playfield width.
    /// </summary>
    private float viewWidth;
    /// <summary>
    /// Set to 0.5 by HitFlash and reduced by 2 per second, so the flash fades in 0.25 s.
    /// </summary>
    private float hitGradientOpacity;
    private float borderWidth;

	void Start ()
    {
        // A 1080-pixel-high screen gives a 756-pixel playfield.
        viewWidth = Screen.height * 0.7f;
        style = new GUIStyle();
        style.font = font;
        style.normal.textColor = textColour;
        style.fontSize = 20;
	}

	void Update ()
    {
	    if(hitGradientOpacity > 0)
        {
            hitGradientOpacity = Mathf.Max(hitGradientOpacity - (Time.deltaTime * 2), 0);
        }

        if(GameObject.FindGameObjectWithTag("Player") == null)
        {
            if(Input.GetKey(KeyCode.Return)){
                Application.LoadLevel(Application.loadedLevel);
            }
        }
	}

    void OnGUI()
    {
        if(GameObject.FindGameObjectWithTag("Player") != null)
        {
            //Score
            Color prevColour = GUI.color;
            GUI.color = new Color(1, 1, 1, hitGradientOpacity);
            // The gradient is drawn 18% wider than the playfield, so 756 becomes about 892 pixels.
            float adjustedViewWidth = viewWidth * 1.18f;
            GUI.DrawTexture(new Rect((Screen.width / 2f) - (adjustedViewWidth / 2), 0, adjustedViewWidth, Screen.height), hitGradient);
            GUI.color = prevColour;
            CropViewSides();

            GUI.Label(new Rect((Screen.width / 2f) - (adjustedViewWidth / 2) + 8, 8, adjustedViewWidth - 16, Screen.height - 16), "Score: " + score, style);

            DrawHealth();
            DrawEnergy();
        }
        else //Game Over
        {
            // The shared style is resized for the game-over text and reset to size 20 afterwards.
            style.fontSize = 64;
            style.alignment = TextAnchor.LowerCenter;
            GUI.Label(new Rect(0, 0, Screen.width, (Screen.height / 2f)), "GAME OVER", style);
            style.fontSize = 32;
            style.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(0, Screen.height / 2f, Screen.width, (Screen.height / 2f)), "YOU GOT " + score + " POINTS", style);
            style.fontSize = 20;
            GUI.Label(new Rect(0, Screen.height * 0.6f, Screen.width, (Screen.height / 2f)), "PRESS <ENTER> TO PLAY AGAIN", style);
            style.alignment = TextAnchor.MiddleLeft;
            CropViewSides();
        }
    }

    public void AddScore(int amount)
    {
        score += amount;
    }

    /// <summary>
    /// Finds the player's HealthHandler once it exists and draws the bar right of the playfield,
    /// with the empty blips at the top.
    /// </summary>
    private void DrawHealth(int blipCount = 100)
    {
        if(playerHealth == null && GameObject.FindGameObjectWithTag("Player") != null){
            playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthHandler>();
        }

        float blipHeight = (float)Screen.height / blipCount;
        // Each blip is twice as wide as it is tall, and 100 blips fill the screen height.
        float blipWidth = blipHeight * 2;
        float posX = (Screen.width / 2f) + (viewWidth / 2) + (borderWidth * 0.316f);
        for(int i = 0; i < blipCount; i++)
        {
            // Health factor 0.75 gives emptyPoint 25, so blips 0–24 are drawn empty and 25–99
            // full.
            int emptyPoint = Mathf.FloorToInt((1 - playerHealth.GetHealthFactor()) * blipCount);
            if(i >= emptyPoint)
            {
                GUI.DrawTexture(new Rect(posX, i * blipHeight, blipWidth, blipHeight), healthBlip);
            }
            else
            {
                GUI.DrawTexture(new Rect(posX, i * blipHeight, blipWidth, blipHeight), emptyBlip);
            }
        }
    }

    private void DrawEnergy(int blipCount = 100)
    {
        if(playerEnergy == null && GameObject.FindGameObjectWithTag("Player") != null){
            playerEnergy = GameObject.FindGameObjectWithTag("Player").GetComponent<TopScrollerGenerator>();
        }

        float blipHeight = (float)Screen.height / blipCount;
        float blipWidth = blipHeight * 2;
        // Mirrors the health bar, offset by blipWidth so its right edge sits at the same distance
        // left of the playfield.
        float posX = (Screen.width / 2f) - (viewWidth / 2) - (borderWidth * 0.316f) - blipWidth;
        for(int i = 0; i < blipCount; i++)
        {
            int emptyPoint = Mathf.FloorToInt((1 - playerEnergy.GetEnergyFactor()) * blipCount);
            if(i >= emptyPoint)
            {
                GUI.DrawTexture(new Rect(posX, i * blipHeight, blipWidth, blipHeight), energyBlip);
            }
            else
            {
                GUI.DrawTexture(new Rect(posX, i * blipHeight, blipWidth, blipHeight), emptyBlip);
            }
        }
    }

    public void HitFlash()
    {
        hitGradientOpacity = 0.5f;
    }

    public void CropViewSides()
    {
        // Border width keeps the left texture's aspect ratio at full screen height; a 64 by 512
        // texture on a 1080-pixel screen gives 135. Black-tinted shadows cover from each screen
        // edge to the borders, which sit just outside the playfield.
        borderWidth = borderLeft.width * ((float)Screen.height / borderLeft.height);
        Color prevColour = GUI.color;

        GUI.color = Color.black;
        GUI.DrawTexture(new Rect(0, 0, Screen.width / 2f - borderWidth - (viewWidth / 2), Screen.height), cropShadow);
        GUI.DrawTexture(new Rect(Screen.width / 2f + borderWidth + (viewWidth / 2), 0, Screen.width / 2f - borderWidth - (viewWidth / 2), Screen.height), cropShadow);

        GUI.color = prevColour;
        GUI.DrawTexture(new Rect((Screen.width / 2f) - borderWidth - (viewWidth / 2), 0, borderWidth, Screen.height), borderLeft);
        GUI.DrawTexture(new Rect((Screen.width / 2f) + (viewWidth / 2), 0, borderWidth, Screen.height), borderRight);
    }
}
