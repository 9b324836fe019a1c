using UnityEngine;

/// <summary>
/// Marks where a friend's run ended: x comes from their score, and y is set on the ground below, or
/// at the view's bottom edge over a hole.
/// </summary>
public class DeadPlayerScript : MonoBehaviour {
	private bool notSet = true;
	
	public GameUser deadPlayer;
	
	private SpawnerScript spawner;
	
	private bool firstSet;
	
	private bool hole;
	
	public LayerMask standOnWhat;

	[HideInInspector]
	public Renderer plPic;
	private Renderer plDead1;
	private Renderer plDead2;
	private Renderer plDead3;
	private Transform myTransform;
	private Vector3 helpHolePosition;

	void Awake() {
		myTransform = transform;
		plPic = transform.FindChild("Frame").GetChild(0).renderer;
		plDead1 = myTransform.FindChild("RobotJunk").renderer;
		plDead2 = myTransform.FindChild("WireSparkle").renderer;
		plDead3 = myTransform.FindChild("RobotJunkImpactStain").renderer;
	}

	void Start () {
		spawner = Camera.main.GetComponent<SpawnerScript>();
	}
	
	void OnBecameInvisible() {
		
		// Only resets when the index currentFriend - 1 is inside the friends array and the camera
		// is not reloading.
		if(Camera.main && Camera.main.GetComponent<CameraFollow>() && !Camera.main.GetComponent<CameraFollow>().isReloading && ScoreManager.activeObject.sviPrijatelji.Length > ScoreManager.activeObject.currentFriend-1) {
			ResetPlayer(ScoreManager.activeObject.sviPrijatelji[ScoreManager.activeObject.currentFriend - 1 ]);
		}
	}
	
	void OnBecameVisible() {
	}
	void Update () {
		if(Platformer2DUserControl.start){
			if(!firstSet) {
				firstSet = true;
				ResetPlayer(ScoreManager.activeObject.sviPrijatelji[0]);
				DecidePosition();
			}
			
			if(notSet) {
				// Placement waits until the spawner's last segment end is past the marker, so
				// there is ground to raycast against.
				if(spawner.lastEnd.position.x > transform.parent.position.x){
					notSet = false;
					DecidePosition();
				}
			}
			// While the marker is over a hole and visible, it stays pinned to the bottom edge of
			// the view every frame.
			if(renderer.isVisible && hole){
				helpHolePosition = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 5.5f));
				myTransform.parent.position = new Vector3(myTransform.parent.position.x, helpHolePosition.y, -8.1f);
			}
		}
	}

	private void DecidePosition() {
		if(Platformer2DUserControl.start){
			// Casts down from y = 15 over 30 units against standOnWhat. Hitting an obstacle counts
			// the same as finding no ground.
			RaycastHit2D hit  =  Physics2D.Raycast(new Vector2(transform.parent.position.x, 15), - Vector2.up, 30f, standOnWhat);
			
			if(hit.collider != null && hit.collider.gameObject.GetComponent<ObsticleScript>() == null) {
				// Converts the surface normal to a tilt: a flat normal (0, 1) gives 0. The result
				// is clamped to ±14 degrees.
				float angle = -(Mathf.Atan2(hit.normal.x, hit.normal.y) * Mathf.Rad2Deg);
					
				angle = Mathf.Clamp(angle, -14, 14);
					
				myTransform.FindChild("RobotJunk").rotation = Quaternion.Euler(0, 281.5781f, angle);
				hole = false;
				
				transform.parent.position = new Vector3(transform.parent.position.x, hit.point.y + .7f, -6.4f);
				
				// With no ground 1 unit to the left, the marker is nudged right by 0.7, at most
				// twice.
				hit = Physics2D.Raycast(new Vector2(transform.parent.position.x - 1, 15), - Vector2.up, 30f, standOnWhat);
				
				if(hit.collider == null) {
					myTransform.parent.Translate(.7f, 0,0);
					
					hit = Physics2D.Raycast(new Vector2(myTransform.parent.position.x - 1, 15), - Vector2.up, 30f, standOnWhat);
					if(hit.collider == null) {
						myTransform.parent.Translate(.7f, 0,0);
					}
				}
				plDead1.renderer.enabled = true;
				plDead2.renderer.enabled = true;
				plDead3.renderer.enabled = true;
				
			} else {
				helpHolePosition = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 5.5f));
				
				myTransform.parent.position = new Vector3(myTransform.parent.position.x, helpHolePosition.y, -8.1f);
				
				plDead1.renderer.enabled = false;
				plDead2.renderer.enabled = false;
				plDead3.renderer.enabled = false;
				hole = true;
			}
		}
	}
	
	public void ResetPlayer(GameUser usr) {
		if(Platformer2DUserControl.start){
			// The same user already over a hole is only re-pinned, with no reset.
			if(hole && usr == deadPlayer) {
				helpHolePosition = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 5.5f));
				
				myTransform.parent.position = new Vector3(myTransform.parent.position.x, helpHolePosition.y, -8.1f);
				return;
			}
			if(usr.fbID == ServerManager.activeObject.userID) {
				myTransform.FindChild("Frame").SpriteRenderer().color = new Color(0.93333334f, 0.85490197f, 0f);
			} else {
				myTransform.FindChild("Frame").SpriteRenderer().color = Color.white;
				// Moving from one other user to a different one counts as beating a friend.
				if(deadPlayer != null && deadPlayer != usr) {
					MissionManager.activeObject.CheckMission("beatFriend",1);
				}
			}
			// Cleared here so that Update grounds the marker again once the spawner reaches it.
			notSet = true;
			deadPlayer = usr;

			myTransform.parent.position = new Vector3((float)deadPlayer.score / ScoreManager.multiplier - ScoreManager.activeObject.startCountPoz, .7241141f, -6.4f); 
			
			ServerManager.activeObject.StartGetDeadTexture();
		}

    }
}
