/*
 * Holds prefab references and a set of child containers. Request reuses an instance of a prefab
 * once it lies more than 6 units behind the player on z, and otherwise instantiates a new one. The
 * container comes from matching the prefab by reference, or by its "Loot" tag, so the instances
 * stay grouped and can be found again.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	public static ObjectPool manager;

	[Header("Tiles")]
	public Transform tile;
	public Transform[] playableCharacters;
	public Transform enemy;
	public Transform[] banditMesh;
	public Transform[] duellerMesh;
	public Transform[] policeMesh;
	public Transform bullet; 	
	public Transform[] bosses;	
	public Transform[] bankers;
	public GameObject[] horseMesh;	
	public Transform civilian;
	public Transform[] civilianMesh;

	[Header("Animals")]
	public Transform[] animals;

	[Header("Props")]	
	public Transform box;
	public Transform pumpkin;
	public Transform gravestone;
	public Transform cactus;
	public Transform piano;
	public Transform rock;
	public Transform toilet;
	public Transform tnt;
	public Transform well;
	public Transform shit;
	public Transform deadTree;

	[Header("Traps")]
	public Transform[] traps;

	[Header("Collectables")]
	public Transform[] loot;
	public Transform goldChest;
	public Transform goldNugget;

	[Header("Special Effects")]
	public Transform bloodSpill;
	public Transform bloodDrops;
	public Transform bloodPool;

	private Transform crapContainer;
	private Transform cactusContainer;	
	private Transform rockContainer;
	private Transform bloodContainer;
	private Transform civilianContainer;
	private Transform lootContainer;
	private Transform tileContainer;		

	private Transform containerObject;

	[Header ("Characters")]
	public Sprite[] bangSprites = new Sprite[3];
	public Sprite[] madEmojis = new Sprite[3];
	public Sprite[] toiletEmojis = new Sprite[3];
	public Sprite[] scaredEmojis = new Sprite[3];

	[Header ("Civilians")]
	public Material[] clothMaterial = new Material[6];
	public Material[] femaleClothMaterial = new Material[6];

	void Awake ()
	{
		manager = this;
		// Awake expects at least seven children in exactly this order.
		crapContainer = transform.GetChild(0);
		cactusContainer = transform.GetChild(1);
		bloodContainer = transform.GetChild(2);
		civilianContainer = transform.GetChild(3);
		lootContainer = transform.GetChild(4);
		tileContainer = transform.GetChild(5);
		rockContainer = transform.GetChild(6);
	}

	/// <summary>
	/// The checks run in order, so a prefab that matches an earlier test never reaches the tag
	/// check; anything unmatched goes to the catch-all container.
	/// </summary>
	Transform container (Transform newObject)
	{		
		if (newObject == tile)
		{
			return tileContainer;
		}
		else if (newObject == cactus)
		{
			return cactusContainer;
		}
		else if (newObject == bloodDrops || newObject == bloodPool || newObject == bloodSpill)
		{
			return bloodContainer;
		}
		else if (newObject == civilian) //PEGA O CONTAINER DOS CIVIS PRA CATEGORIZAR ELES
		{
			return civilianContainer;
		}
		else if (newObject.tag == "Loot")
		{
			return lootContainer;
		}
		else if (newObject == rock)
		{
			return rockContainer;
		}
		else
		{
			return crapContainer;
		}
	}

	public Transform request (Transform requestedObject, Vector3 globalPosition, Vector3 eulerAngles)
	{		
		bool objectFound = false;
		
		Transform requestedContainer = container(requestedObject);		
		// Matches by name, which works because instantiate copies the prefab's name onto each copy
		// in place of the engine's default clone name.
		for (int i = 0; i < requestedContainer.childCount; i++)
		{
			containerObject = requestedContainer.GetChild(i);
			
			if (containerObject != null)
			{
				if (containerObject.name == requestedObject.name)
				{
					Vector3 objectPosition = containerObject.position;
					// With the player at z 20, an object at z 13 is reused (19 < 20), while one at
					// z 14 is not (20 is not below 20).
					if (objectPosition.z + 6 < Character.controller.transform.position.z) //PEGA UM OBJETO DA POOL SE ELE ESTIVER A PELO MENOS 6 TILES ATRÁS DO JOGADOR
					{
						objectFound = true;
						containerObject.position = globalPosition;
						containerObject.rotation = Quaternion.Euler(eulerAngles);
						// Only the position, rotation and active state are reset; any other state
						// left on the reused object carries over.
						containerObject.gameObject.SetActive(true);						
						
						return containerObject;
					}
				}
			}
		}
		
		if (!objectFound) 
		{
			return instantiate(requestedObject, globalPosition, eulerAngles);		
		}
		else
		{
			Debug.Log("Object not available!", requestedObject);
			return null;
		}
	}
	
	public Transform instantiate (Transform requestedObject, Vector3 globalPosition, Vector3 eulerAngles)
	{
		Transform instantiatedObject = Instantiate(requestedObject, globalPosition, Quaternion.Euler(eulerAngles));
		instantiatedObject.name = requestedObject.name;
		// Objects on layer 9 are left out of the containers, so the scan in request never sees
		// them and each request for them creates a new copy.
		if (instantiatedObject.gameObject.layer != 9)
		{
			instantiatedObject.parent = container(requestedObject);
		}
		return instantiatedObject;
	}
}
