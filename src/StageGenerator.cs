/*
 * Builds and recycles an endless track along the z axis: lanes of queues and obstacles, ground
 * segments with themed meshes and decorations, and a car intersection every twenty ground
 * recycles. Awake shuffles the theme order, and Start lays ten initial ground segments. After
 * that, RecycleGround, RecycleQueue and ObstacleGenerator extend the track as pieces are reused.
 * Every queue or obstacle placement goes through QueuePositionCondition, which picks a lane and
 * advances currentQueuePositionZ, and ScoreFlagPlacement, which counts slots and moves the score
 * labels. buildingIndex is the current theme and changes after every third intersection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class StageGenerator : MonoBehaviour {
	public static StageGenerator instance;
	/// <summary>
	/// Run lengths of consecutive placements on the left (-1) and right (1) lane;
	/// QueuePositionCondition uses them to cap runs on one side.
	/// </summary>
	private int[] queuePositionCounter = new int[]{0,0};
	/// <summary>
	/// Slots counted by ScoreFlagPlacement; it also drives the coin refill in InstantiateCoin and
	/// the score label z.
	/// </summary>
	private int queueCounter = 0;
	private Vector3 queuePosition;
	public float currentQueuePositionZ;
	private int lastQueuePosition = 0;
	private int intersectionCounterValue = 0;
	/// <summary>
	/// When intersectionCounterValue reaches this value, CarObstacle switches to the next theme.
	/// </summary>
	private int intersectionCounterLimit = 3;
	public int buildingIndex = 0;
	private Vector3 groundPosition;
	public float currentGroundPositionZ;
	public float stageWidth;
	public int groundCounter = 0;
	/// <summary>
	/// Alternates between 0 and 1 on each ground, so bushes appear on every other segment.
	/// </summary>
	private float treeCounter = 0;
	private int meshIndex = 0;
	public bool isCar;
	public CarObstacle carObstacle;
	public GameObject bestScoreLabel;
	public GameObject lastScoreLabel;
	private Vector3 bestScorePosition;
	private Vector3 lastScorePosition;
	/// <summary>
	/// Z spacing between queue slots; score labels go at queueCounter times this value minus 5.
	/// </summary>
	public float queueDistance = 2.05046f;

	private int random;
	private int obstacleCounter = 0;
	private int obstacleFrequency = 0;
	//frequency of obstacle counter to appear
	public int obstacleFrequencyMax = 10;
	public int obstacleCounterMax;

	private int[] obstacleIndex;

	//Theme
	private int themeIndex;
	public List<int> themeList;
	public List<int> availableTheme;

	//Coin
	private static int maxCoinCounter = 1;
	/// <summary>
	/// Coins left to spawn in the current window of twenty slots; refilled to maxCoinCounter.
	/// </summary>
	private int coinCounter = maxCoinCounter;
	void Awake() {
		instance = this;

		// themeList gets 0 to roads.Count - 1, and the loop below moves the entries into
		// availableTheme in random order, giving a shuffled theme order.
		for(int i=0; i<TextureAtlasManager.instance.roads.Count; ++i)
			themeList.Add(i);

		int random;
		// The body runs before the count check, so roads must have at least one entry or
		// themeList[random] indexes an empty list.
		do
		{
			random = Random.Range(0, themeList.Count);
			availableTheme.Add(themeList[random]);
			themeList.RemoveAt(random);
		}
		while(themeList.Count > 0);
	
		// themeIndex is still 0 here, so play starts on the first shuffled theme.
		buildingIndex = availableTheme[themeIndex];

		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
		}
	}

	void Start() {
		AnalyticsController.LogScreen("MainGameScene");
		// Stored so later moves keep each label's original height and change only x and z.
		bestScorePosition = bestScoreLabel.transform.position;
		lastScorePosition = lastScoreLabel.transform.position;

		if(TutorialController.isFirst)
			TutorialController.ActivateTutorial();

		BuildStage();
	}

	public void BuildStage() {

		Debug.Log("Build Stage");

		// Lays segments i = 1 to 10 at z = -20.8918 + stageWidth * i; currentGroundPositionZ ends
		// on the last one, where RecycleGround continues.
		for(int i = 1; i < 11; ++i) {
			var ground = (BuildingController)ObjectPoolManager.GetEntityFromPool("Ground");
			//moved ground
			groundPosition = ground.transform.position;
			groundPosition.z = currentGroundPositionZ = -20.8918f + stageWidth * i;
			ground.transform.position = groundPosition;
			//ground theme
			var startIndex = 3 * buildingIndex;
			var maxRange = startIndex + 3;
			meshIndex = Random.Range(startIndex, maxRange);
			ground.ChangeMesh(TextureAtlasManager.instance.buildings[meshIndex].mesh, TextureAtlasManager.instance.buildings[meshIndex].uv);
			groundCounter++;

			if(PlayerController.instance.characterName == "Barongsai") {
				ground.ToggleBarongsai(0, true);
			}

			// A 0 turns bushes on and sets 1; the next segment decrements back to 0 and keeps
			// bushes only for theme 5.
			if(treeCounter == 0) {
				ground.ToggleBush(true);

				switch(PlayerController.instance.characterName) {
					case "Dracula": 
						// Values 5 to 9 of Range(0, 10) pass, so these decorations appear on about
						// half of the eligible segments.
						random = Random.Range(0, 10);
						if(random > 4)
							ground.ToggleDracula(1, true);
						break;
					case "Zombie":
						random = Random.Range(0, 10);
						if(random > 4)
							ground.ToggleZombie(1, true);
						break;
				}


				treeCounter = 1;
			}
			else {
				treeCounter--;
				ground.ToggleBush(buildingIndex==5);

				if(buildingIndex != 5) {

					switch(PlayerController.instance.characterName) {					
						case "Jack Pumpkin":
							random = Random.Range(0, 10);
							if(random > 4)
								ground.ToggleHalloween(1, true);
							break;
						case "Zombie":
							random = Random.Range(0, 10);
							if(random > 4)
								ground.ToggleZombie(3, true);
							break;
						case "Franken CookieStein":
							random = Random.Range(0, 10);
							if(random > 4)
								ground.ToggleFranken(3, true);
							break;
						case "Unicorn":
							random = Random.Range(0, ground.unicornTheme.Length);
							ground.ToggleUnicorn(random, true);
							break;

					}
				}
			}

			// The first two segments get no queue; only segment 3 passes true as the first
			// PopulateQueue argument.
			if(i > 2) {
				var isCoin = i == 3;
				ground.PopulateQueue(isCoin, false);
			}
			ground.Activate();
		}
	}

	public void SetBoneObstacle() {
		QueuePositionCondition();

		var obstacle = (BoneObstacle)ObjectPoolManager.GetEntityFromPool("Bone");
		// Bone obstacles keep the x they came out of the pool with, so only the z from
		// QueuePositionCondition is used.
		queuePosition.x = obstacle.transform.position.x;
		obstacle.transform.position = queuePosition;
		obstacle.Activate();

		ScoreFlagPlacement();
	}

	public void SetTrapObstacle() {
		QueuePositionCondition();

		var obstacle = (TrapObstacle)ObjectPoolManager.GetEntityFromPool("Trap");
		obstacle.transform.position = queuePosition;
		obstacle.Activate();

		ScoreFlagPlacement();
	}

	public void SetSewerObstacle() {
		QueuePositionCondition();

		//add pool
		var obstacle = (SewerObstacle2)ObjectPoolManager.GetEntityFromPool("Sewer");
		obstacle.transform.position = queuePosition;
		obstacle.Activate();

		ScoreFlagPlacement();
	}

	public void SetChildObstacle() {
		QueuePositionCondition();

		// Theme 5 uses the monkey pool instead of the child pool.
		string npcName = buildingIndex==5 ? "Monkey" : "Child";
		var obstacle = (ChildObstacle)ObjectPoolManager.GetEntityFromPool(npcName);

		obstacle.transform.position = queuePosition;
		obstacle.Activate();

		// Faces the obstacle across the track: from x = 1 it looks toward x = -1, from any other x
		// toward x = 1.
		if(queuePosition.x == 1)
			obstacle.transform.LookAt(new Vector3(-1, queuePosition.y, queuePosition.z));
		else
			obstacle.transform.LookAt(new Vector3(1, queuePosition.y, queuePosition.z));

		ScoreFlagPlacement();
	}

	public void SetRobberObstacle() {
		QueuePositionCondition();

		// Robbers always sit at x = -2, overriding the lane just picked.
		queuePosition.x = -2;
		ScoreFlagPlacement();

		string npcName = string.Empty;
		switch(buildingIndex) {
			case 3:
				npcName = "Gangster";
			break;
			case 7:
				npcName = "Mafia";
			break;
			default:
				npcName = "Robbery";
			break;
		}

		var obstacle = (RobberObstacle)ObjectPoolManager.GetEntityFromPool(npcName);
		obstacle.transform.position = queuePosition;
		obstacle.Activate();
	}

	public void SetUppercutObstacle() {
		// Theme 1 uses the samurai pool; the pooled x is kept as with bones.
		string npcName = buildingIndex==1 ? "Samurai" : "Uppercut";
		var obstacle = (UppercutObstacle)ObjectPoolManager.GetEntityFromPool(npcName);
		
		QueuePositionCondition();
		queuePosition.x = obstacle.transform.position.x;
		obstacle.transform.position = queuePosition;
		obstacle.Activate();

		ScoreFlagPlacement();
	}

	public void CarObstacle() {

		// The intersection counts as three slots for the score labels, though
		// currentQueuePositionZ is not advanced here.
		for(int i=0; i<3; ++i)
			ScoreFlagPlacement();

		// Takes the next ground slot, one stageWidth past the last ground, so the segment being
		// recycled lands beyond the car; x and y come from the last ground moved.
		currentGroundPositionZ = groundPosition.z = currentGroundPositionZ + stageWidth;
		carObstacle.transform.position = groundPosition;
		intersectionCounterValue++;

		switch(buildingIndex) {
			case 2:
			carObstacle.signage.SetActive(true);
			carObstacle.snowman.SetActive(false);
			break;
			case 4:
			carObstacle.signage.SetActive(true);
			carObstacle.snowman.SetActive(false);
			break;
			case 6:
			carObstacle.snowman.SetActive(true);
			carObstacle.signage.SetActive(false);
			break;
			default:
			carObstacle.signage.SetActive(false);
			carObstacle.snowman.SetActive(false);
			break;
		}

		carObstacle.signage.SetActive(buildingIndex==2 || buildingIndex == 4);

		// After every third intersection the next shuffled theme is used, wrapping around at the
		// end.
		if(intersectionCounterValue == intersectionCounterLimit) {
			themeIndex = (themeIndex + 1) % TextureAtlasManager.instance.roads.Count;
			buildingIndex = availableTheme[themeIndex];
			intersectionCounterValue = 0;
		}
	}

	private void InstantiateCoin(GameObject queue) {
		//coin disable
		GameObject coin = queue.transform.Find("Coin").gameObject;
		if(coin.activeSelf) {
			coinCounter--;
			coin.SetActive(false);
		}

		//coin spawn
		if(queueCounter % 20 == 0) {
			coinCounter = maxCoinCounter;
		}
		else if(coinCounter > 0 && Random.Range(1,10) > 7) {
			coinCounter--;
			SetCoin(coin);
		}
	}

	private void SetCoin(GameObject coin) {
		Vector3 coinPosition = coin.transform.localPosition;
		// A parent at x = 1 gives local x -2; any other parent x gives 2.
		coinPosition.x = coin.transform.parent.transform.position.x == 1? -2 : 2;
		coin.transform.localPosition = coinPosition;
		coin.SetActive(true);
	}

	//to trigger awful mode, set counter to 1 to run ObstacleGenerator twice
	public int ObstacleGenerator(int counter) {
		// Returns counter plus obstacles spawned minus one, or counter unchanged for a plain
		// queue; e.g. counter 0 with two obstacles returns 1, and counter 1 always stops after one
		// obstacle and returns 1.
		int score = PlayerController.instance.score;
		//frequency control
		if(score > 50) {
			if(obstacleFrequency < obstacleFrequencyMax) {
				obstacleFrequency++;
			}
			else {
				obstacleFrequency = obstacleCounter = 0;
			}

			// Once obstacleCounterMax obstacles were placed in the window, a plain queue is
			// forced.
			if(obstacleCounter == obstacleCounterMax) {
				random = 0;
			}
			else
				random = Random.Range(0, 10);
		}
		else
			random = 0;


		// Values 3 to 9 spawn obstacles, about 70 percent. Tier values: 0 bone, 1 sewer, 2 child,
		// 3 trap, 4 uppercut, 5 robber; a score of 120 allows bone, sewer and uppercut.
		if(random >= 3) {
			if(score >= 200)
				obstacleIndex = new int[]{ 0, 1, 2, 3, 4, 5};
			else if(score >= 150)
				obstacleIndex = new int[]{ 0, 1, 2, 4};
			else if(score >= 100)
				obstacleIndex = new int[]{ 0, 1, 4};
			else if(score >= 50)
				obstacleIndex = new int[]{ 0, 1, 3 };
			else
				obstacleIndex = new int[]{ 5 };

			int repeatChance = 0;
			// Repeats on the same call while the budget allows, repeatChance is 5 or more and
			// counter is under 2, so at most two obstacles per call.
			do {
				//run obstacle twice on the same intersection, aside of connecting bone and robber
				repeatChance = Random.Range(0, 10);

				obstacleCounter++;
				counter++;

				random = obstacleIndex[Random.Range(0, obstacleIndex.Length)];
				switch(random) {
					case 1:
						SetSewerObstacle();
						break;
					case 2:
						SetChildObstacle();
						break;
					case 3:
						SetTrapObstacle();
						break;
					case 4:
						SetUppercutObstacle();
						break;
					case 5:
						SetRobberObstacle();
						break;
					default:
						SetBoneObstacle();
						break;
				}
			}
			while(obstacleCounter < obstacleCounterMax && repeatChance >= 5 && counter < 2);
			counter --;
		}
		else 
			RecycleQueue();

		return counter;
	}

	/// <summary>
	/// Places a plain queue: at a tutorial position while tutorial queues remain, otherwise in a
	/// random lane. It then counts the slot, handles its coin and gives the queue a random
	/// character mesh.
	/// </summary>
	public void RecycleQueue() {
		var queue = (QueueController)ObjectPoolManager.GetEntityFromPool("Queue");

		//tutorial queue
		if(TutorialController.isFirst && TutorialController.tutorialQueueIndex < (long)TutorialController.tutorialQueueCounter) {
			float queueX = TutorialController.instance.TutorialPosition();
			queuePosition = new Vector3(queueX, 0, currentQueuePositionZ);
			// Advances z here because QueuePositionCondition is skipped in this branch.
			currentQueuePositionZ += queueDistance;
		}
		//Queue Position condition
		else QueuePositionCondition();

		queue.transform.position = queuePosition;


		queuePosition = queue.transform.position;

		//flag
		ScoreFlagPlacement();

		InstantiateCoin(queue.gameObject);

		// Indices into the queues atlas: seven defaults, theme 1 uses 0, 7 or 8, theme 4 uses 9 or
		// 10.
		int[] idx = new int[]{0,1,2,3,4,5,6};

		//special case
		if(buildingIndex == 1) //samurai
			idx = new int[] {0,7,8};
		else if(buildingIndex == 4) //flaming
			idx = new int[]{9,10};

		random = Random.Range(0, idx.Length);
		queue.charMesh.mesh = TextureAtlasManager.instance.queues[idx[random]].mesh;
		queue.charMesh.mesh.uv = TextureAtlasManager.instance.queues[idx[random]].uv;

		queue.Activate();

	}
	//queue position condition function converter
	private void QueuePositionCondition() {
		// Picks each lane at 50 percent and tracks the run on that side; a fourth pick in a row is
		// flipped, so -1, -1, -1, -1 becomes -1, -1, -1, 1 and no lane gets more than three
		// consecutive slots. z is then taken and advanced by queueDistance.
		if(Random.Range(0,100) < 50) {
			queuePosition.x = -1;
			lastQueuePosition = 0;
		}
		else {
			queuePosition.x = 1;
			lastQueuePosition = 1;
		}

		if(lastQueuePosition == 0) {
			queuePositionCounter[0]++;
			queuePositionCounter[1] = 0;
		}
		else {
			queuePositionCounter[1]++;
			queuePositionCounter[0] = 0;
		}

		if(queuePositionCounter[0] > 3) {
			queuePositionCounter[1]++;
			queuePositionCounter[0] = 0;
			queuePosition.x = 1;
		}
		else if(queuePositionCounter[1] > 3) {
			queuePositionCounter[0]++;
			queuePositionCounter[1] = 0;
			queuePosition.x = -1;
		}

		queuePosition.z = currentQueuePositionZ;
		currentQueuePositionZ += queueDistance;
	}

	/// <summary>
	/// Moves a ground segment one stageWidth past the current end, gives it a mesh of the current
	/// theme and reapplies decorations.
	/// </summary>
	public void RecycleGround(BuildingController ground) {
		
		groundCounter++;
		//intersection every 20 calls
		if(groundCounter % 20 == 0) {
			if(!isCar) {
				isCar = true;
				CarObstacle();
			}
			groundCounter++;
		}

		//move ground to the next segment
		groundPosition = ground.transform.position;
		groundPosition.z = currentGroundPositionZ = currentGroundPositionZ + stageWidth;
		ground.transform.position = groundPosition;

		//determine mesh index
		int startIndex = 3 * buildingIndex;
		int maxRange = startIndex + 3;
		meshIndex = Random.Range(startIndex, maxRange);

		//character specific generation
		if(meshIndex != 2) {
			switch(PlayerController.instance.characterName) {					
				case "Jack Pumpkin":
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleHalloween(2, true);
					break;
				case "Zombie":
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleZombie(2, true);
					break;
				case "Franken CookieStein":
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleFranken(2, true);
					break;
			}
		}
		
		ground.ChangeMesh(TextureAtlasManager.instance.buildings[meshIndex].mesh, TextureAtlasManager.instance.buildings[meshIndex].uv);
		

		if(treeCounter == 0.0f) {
			ground.ToggleBush(true);
			// Theme 5 adds both Bali pieces on every bush segment.
			if(buildingIndex == 5) {
				ground.ToggleBali(1, true);	
				ground.ToggleBali(0, true);	
			}
			switch(PlayerController.instance.characterName) {					
				case "Dracula": 
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleDracula(1, true);
					break;
				case "Zombie":
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleZombie(1, true);
					break;
				case "Franken CookieStein":
					random = Random.Range(0, 10);
					if(random > 4)
						ground.ToggleFranken(1, true);
					break;
			}

			treeCounter = 1;
		}
		else {
			treeCounter--;
			ground.ToggleBush(buildingIndex==5);

			if(buildingIndex != 5) {

				switch(PlayerController.instance.characterName) {					
					case "Jack Pumpkin":
						random = Random.Range(0, 10);
						if(random > 4)
							ground.ToggleHalloween(1, true);
						break;
					case "Zombie":
						random = Random.Range(0, 10);
						if(random > 4)
							ground.ToggleZombie(3, true);
						break;
					case "Franken CookieStein":
						random = Random.Range(0, 10);
						if(random > 4)
							ground.ToggleFranken(3, true);
						break;
					case "Unicorn":
						random = Random.Range(0, ground.unicornTheme.Length);
						ground.ToggleUnicorn(random, true);
						break;

				}
			}
			else
				return;
		}
	}
	/// <summary>
	/// With the default queueDistance, count 10 puts a label at z = 10 * 2.05046 - 5 = 15.5046.
	/// </summary>
	private void ScoreFlagPlacement() {
		queueCounter++;

		if(queueCounter == PlayerController.instance.highScore) {
			bestScoreLabel.transform.position = new Vector3(-2.61371f, bestScorePosition.y, queueCounter*queueDistance-5f);
		}
		// The last-score label moves only when the last score differs from the best, so both
		// labels never mark the same slot.
		if((queueCounter == PlayerController.instance.lastScore)
			&& (PlayerController.instance.lastScore != PlayerController.instance.highScore))
		{
			lastScoreLabel.transform.position = new Vector3(2.45484f, lastScorePosition.y, queueCounter*queueDistance-5f);
		}
	}
}
