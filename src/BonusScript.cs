/*
 * Runs one collectible bonus that appears at a random spot, moves by its motion type and applies
 * its GameBonus when the ball touches it. Show makes it visible and active, Hide turns it off, and
 * the trigger calls Affect once per Show because Affect clears myState. Affect stores the bonus in
 * Setting.currentBonus, plays a sound and shows an icon for the extra-ball and extra-time bonuses.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {

	public enum MotionTypes
	{
		Static,
		Tween,
		Zigzag,
	}
	
	public GameScript gameScript;
	public GameBonus bonusType;
	public MotionTypes motionType;
	public bool myState = false;
    public float motionSpeed = 0.2f;
	
	Transform myTransform;
	Material myMaterial;
	MeshRenderer myRenderer;

    /// <summary>
    /// Bounds for placement and movement in local space: x from -2.5 to 2.5 and y from 0.4 to 1.8.
    /// In the Vector2 names, x and y are the two axes, not width and height.
    /// </summary>
    Vector2 maxSize = new Vector2(2.5f, 1.8f);
    Vector2 minSize = new Vector2(-2.5f, 0.4f);
    bool dirX = false;
    bool dirY = false;
    SoundManager soundManager;

	void Start () 
	{
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		myTransform = transform;
		myMaterial = renderer.material;
		myRenderer = transform.GetComponent<MeshRenderer>();
	}
	
	public void Show(MotionTypes type, float speed)
	{
		myState = true;
		motionType = type;
		motionSpeed = speed;
		myRenderer.enabled = true;
		// Offset 0 shows the first half of the texture; Affect moves it to 0.5 to show the
		// collected look.
		myMaterial.SetTextureOffset("_MainTex",new Vector2(0,0));
		myTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		// The start point is drawn uniformly inside the movement bounds, so the Update bounce
		// logic starts from a valid spot.
		myTransform.localPosition = new Vector3(Random.Range(minSize.x, maxSize.x), Random.Range(minSize.y, maxSize.y), 0);
	}
	
	public void Hide()
	{
		myState = false;
		motionType = MotionTypes.Static;
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Clearing myState first stops further trigger hits from applying the bonus again.
	/// </summary>
	void Affect()
	{
		myState = false;
		motionType = MotionTypes.Static;
		myMaterial.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		myTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Only ExtraBall and ExtraTime use their icon name below; the multiplier names are picked
        // but not passed to ShowIcon.
        string icon = string.Empty;
        if (bonusType == GameBonus.ExtraBall)
            icon = "BonusBall";
        if (bonusType == GameBonus.ExtraTime)
            icon = "BonusTime";
        if (bonusType == GameBonus.FactoryX2)
            icon = "BonusX2";
        if (bonusType == GameBonus.FactoryX4)
            icon = "BonusX4";
        if (bonusType == GameBonus.FactoryX6)
            icon = "BonusX6";
        Setting.currentBonus = bonusType;
        soundManager.PlayOneShot(soundManager.bonusSound, 1f);
		switch(bonusType)
		{
			case GameBonus.ExtraBall:
				gameScript.ShowIcon(icon, true);
			break;
			case GameBonus.ExtraTime:
				gameScript.ShowIcon(icon, true);
			break;
		}
	}
	
	void Update () 
	{
		Vector3 position = myTransform.localPosition;
		
		// Moves diagonally at motionSpeed units per second on each axis and reverses an axis once
		// the position leaves its bounds. The position can pass a bound by up to one frame's step
		// before it turns.
		if(motionType == MotionTypes.Zigzag)
		{
			if(position.x < minSize.x)
				dirX = true;
			if(position.x > maxSize.x)
				dirX = false;
			if(dirX)
				position.x = position.x +  (motionSpeed * Time.deltaTime);
			else
				position.x = position.x -  (motionSpeed * Time.deltaTime);
			
			if(position.y < minSize.y)
				dirY = true;
			if(position.y > maxSize.y)
				dirY = false;
			if(dirY)
				position.y = position.y +  (motionSpeed * Time.deltaTime);
			else
				position.y = position.y -  (motionSpeed * Time.deltaTime);
				
			myTransform.localPosition = position;	
		}
		
		// Tween moves only along x, with the same bounce rule as Zigzag.
		if(motionType == MotionTypes.Tween)
		{
			if(position.x < minSize.x)
				dirX = true;
			if(position.x > maxSize.x)
				dirX = false;
			if(dirX)
				position.x = position.x +  (motionSpeed * Time.deltaTime);
			else
				position.x = position.x -  (motionSpeed * Time.deltaTime);
				
			myTransform.localPosition = position;	
		}
	}
	
	public void OnTriggerEnter(Collider coll)
    {
        if(!Setting.shootEnded && myState && coll.name =="Ball")
			Affect();
    }
	
}
