/*
 * Spawns prefabs at SpawnTransform from a coroutine that runs while the component is enabled and
 * is stopped on disable. After a half-second delay, the first five spawns always use Item[0].
 * After that, each cycle rolls an integer and spawns every entry whose range contains it. Cycles
 * are spaced by a random wait between MinSpawnTime and MinSpawnTime + 0.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpawnController : MonoBehaviour
{

	[Serializable]
	public class SpawnObject
	{
		public GameObject SpawGameObject;
		public float MinSpawnProbability; // minimum value to spawn object
		public float MaxSpawnProbability; // maximum value to spawn object
	}


	// declaring spawn objects 
	public SpawnObject[] Item;
	public Transform SpawnTransform; // random point to spawn
	public float MinSpawnTime; // minimum time between creating each object

	// counter for creating first objects
	private int _startCounter;

	// running spawn coroutine
	private Coroutine _spawnCoroutine;


	void Start()
	{
		_startCounter = 0;
	}


	/// <summary>
	/// Runs on every enable. _startCounter is only zeroed in Start, so re-enabling does not repeat
	/// the opening five spawns.
	/// </summary>
	void OnEnable()
	{
		_spawnCoroutine = StartCoroutine(SpawnCoroutine());
	}
	void OnDisable()
	{
		if (_spawnCoroutine != null)
			StopCoroutine(_spawnCoroutine);
	}

	// IEnumerator for spawning objects
	IEnumerator SpawnCoroutine()
	{
		yield return new WaitForSeconds(0.5f);// wait for starting to avoid from error

		while (true)
		{
			if (_startCounter < 5)
			// check if the game has been started for the first time
			{
				_startCounter++; // counts first 5 objects which are obstacles in game
				CreateObject(Item[0]); // create first objects that they are obstacles of the game
			}

			else // add randomness to spawn items after the first 5 objects
			{
				// Range(0, 100) on ints yields 0 to 99. Entry ranges are inclusive and may overlap
				// or leave gaps: with A at 0–40 and B at 35–60, a roll of 38 spawns both and a
				// roll of 80 spawns nothing.
				int _randomNumber = UnityEngine.Random.Range(0, 100);
				// check the value of random number for every item that written in class
				for (int i = 0; i < Item.Length; i++)
				{
					// if the random number is between min and max values spawn the selected item
					if (_randomNumber >= Item[i].MinSpawnProbability && _randomNumber <= Item[i].MaxSpawnProbability)
					{
						CreateObject(Item[i]); // spawn the item
					}
				}
			}
			// wait for the next spawn an object
			yield return new WaitForSeconds(UnityEngine.Random.Range(MinSpawnTime, MinSpawnTime + 0.5f));
		}

	}

	// create a new game object
	void CreateObject(SpawnObject prefab)
	{
		// create an object by getting the reference from prefab
		GameObject objectClone = Instantiate(prefab.SpawGameObject);
		// take a position to spawn objects
		objectClone.transform.position = SpawnTransform.position;

	}







}
