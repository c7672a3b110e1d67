/*
 * Builds four walls of randomly coloured bubbles along the edges of the main camera's view. Start
 * measures one scaled bubble from a temporary instance and derives the edge positions from the
 * camera's orthographic size and aspect. GenerateWall then fills each wall container,
 * symmetrically about its centre, and moves the container to its edge.
 */
using UnityEngine;

public class DGBubbleWallScript : MonoBehaviour
{
	// Object to be used as wall element.
	public GameObject TopWall;
	public GameObject BottomWall;
	public GameObject RightWall;
	public GameObject LeftWall;
	GameObject BubbleWall;
	
	// Flags for storing wireframe creation.
	bool TopEnabled;
	bool BottomEnabled;
	bool RightEnabled;
	bool LeftEnabled;

	// Variables to hold Orthographic size of camera and tilesize.
	float YSize, XSize, YLoc, XLoc;
	Vector2 WSize,WExtents;
	float BannerYLoc;
	
	// Use this for initialization
	void Start ()
	{
		// The instance exists only to read its scaled bounds; the same prefab and scaler are used
		// by the abilities panel.
		BubbleWall = Instantiate(Resources.Load("Bubble Blue")) as GameObject;
		BubbleWall.transform.position = Vector2.zero;
		BubbleWall.transform.localScale = Vector3.one;
		BubbleWall.transform.localScale *= MyGameData.BWallScaler;
		WSize = BubbleWall.renderer.bounds.size;
		WExtents = BubbleWall.renderer.bounds.extents;
		BubbleWall.SetActive(false);
		Destroy(BubbleWall);
		if(BubbleWall != null) {
			// Cache the Tile size and Orthographic size of camera.
			YSize = Camera.main.orthographicSize;
			// Half the visible width, derived from half the height times the aspect ratio.
			XSize = YSize * Camera.main.aspect; 
			// Pulling in by one bubble half-extent keeps the outer edge of each bubble on the
			// screen edge.
			YLoc = YSize - WExtents.y;
			XLoc = XSize - WExtents.x;
			BannerYLoc = YLoc;

			RightEnabled = true;
			LeftEnabled = true;
			TopEnabled = true;
			BottomEnabled = true;
			
			// Finally call generate wall function.
			GenerateWall();
		} else {
			MyTools.Log ("WallTile is not assigned an object! Please assign one.");
		}
	}
	
	void GenerateWall ()
	{
		// Random.Range(0,8) with integers returns 0 to 7, one index per name here.
		string[] NextBWall = {"Bubble Blue", "Bubble Green", "Bubble Orange", "Bubble Pink", "Bubble Purple", "Bubble Red", "Bubble Teal", "Bubble Yellow"};
		// Create Left and Right wall by moving over Y axis by Tile size.
		GameObject TempWall;
		if(RightEnabled) {
			// The container sits at the origin while filling, so world positions set on the
			// children equal their offsets; moving it afterwards carries them all.
			RightWall.transform.position = Vector3.zero;
			// Places a bubble at +row and -row, one bubble height apart. Example: YSize 5 and
			// WSize.y 1 give rows 0 to 6, so 13 bubbles cover the height with spare at each end.
			for (float row = 0; row <= (YSize + WSize.y); row += (WSize.y)) {
				int RanColor = Random.Range(0,8); 
				TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
				TempWall.transform.parent = RightWall.transform;
				TempWall.transform.position = new Vector2	(0, row);
				TempWall.transform.localScale *= MyGameData.BWallScaler;
				TempWall.name = "Right Wall";
				
				// Skip this case so as not to overlap
				if (row != 0) {
					RanColor = Random.Range(0,8);
					TempWall = (GameObject)Instantiate	(Resources.Load(NextBWall[RanColor]));
					TempWall.transform.parent = RightWall.transform;
					TempWall.transform.position = new Vector2	(0,-row);
					TempWall.transform.localScale *= MyGameData.BWallScaler;
					TempWall.name = "Right Wall";
				}
			}
			// Shifts the filled column to the right edge.
			RightWall.transform.position = new Vector2	(XLoc, 0);
		}

		if(LeftEnabled) {
			LeftWall.transform.position = Vector3.zero;
			for (float row = 0; row <= (YSize + WSize.y); row += (WSize.y)) {
				int RanColor = Random.Range(0,8); 
				TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
				TempWall.transform.parent = LeftWall.transform;
				TempWall.transform.position = new Vector2	(0, row);
				TempWall.transform.localScale *= MyGameData.BWallScaler;
				TempWall.name = "Left Wall";
				
				// Skip this case so as not to overlap
				if (row != 0) {
					RanColor = Random.Range(0,8);
					TempWall = (GameObject)Instantiate	(Resources.Load(NextBWall[RanColor]));
					TempWall.transform.parent = LeftWall.transform;
					TempWall.transform.position = new Vector2	(0,-row);
					TempWall.transform.localScale *= MyGameData.BWallScaler;
					TempWall.name = "Left Wall";
				}
			}
			LeftWall.transform.position = new Vector2	(-XLoc, 0);	
		}
		
		// Create Top and Bottom wall by moving over X axis by Tile size.
		if(TopEnabled) {
			TopWall.transform.position = Vector3.zero;
			// Same pattern along X, running to one bubble past half the screen width in each
			// direction.
			for (float column = 0; column <= (XSize + WSize.x); column += (WSize.x)) {
				int RanColor = Random.Range(0,8); 
				TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
				TempWall.transform.parent = TopWall.transform;
				// localPosition here; with the container at the origin this equals the world
				// placement used on the other walls.
				TempWall.transform.localPosition = new Vector2	(column, 0);
				TempWall.transform.localScale *= MyGameData.BWallScaler;
				TempWall.name = "Top Wall";
				
				if (column != 0) {
					RanColor = Random.Range(0,8);
					TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
					TempWall.transform.parent = TopWall.transform;
					TempWall.transform.localPosition = new Vector2	(-column, 0);
					TempWall.transform.localScale *= MyGameData.BWallScaler;
					TempWall.name = "Top Wall";
				}
			}
			// BannerYLoc equals YLoc, so the top wall mirrors the bottom wall's offset.
			TopWall.transform.position = new Vector2	(0, BannerYLoc);
		}

		if(BottomEnabled) {
			BottomWall.transform.position = Vector3.zero;
			for (float column = 0; column <= (XSize + WSize.x); column += (WSize.x)) {
				int RanColor = Random.Range(0,8); 
				TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
				TempWall.transform.parent = BottomWall.transform;
				TempWall.transform.position = new Vector2	(column, 0);
				TempWall.transform.localScale *= MyGameData.BWallScaler;
				TempWall.name = "Bottom Wall";
				
				if (column != 0) {
					RanColor = Random.Range(0,8);
					TempWall = (GameObject)Instantiate (Resources.Load(NextBWall[RanColor]));
					TempWall.transform.parent = BottomWall.transform;
					TempWall.transform.position = new Vector2	(-column, 0);
					TempWall.transform.localScale *= MyGameData.BWallScaler;
					TempWall.name = "Bottom Wall";
				}
			}
			BottomWall.transform.position = new Vector2	(0,-YLoc);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
