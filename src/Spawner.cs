/*
 * Spawns spawnCount bots at start and then every spawnTime seconds in FixedUpdate. Each bot is
 * placed at a random x and z offset within spawnSpread of this object and pointed at botTarget.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public GameObject botPrefab;
	public Transform botTarget;

	public int spawnCount;
	public float spawnSpread;
	
	public float spawnTime;
	float timer;

	Transform tform;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start ()
	{
		tform = transform;
		Spawn();
	}

	void FixedUpdate ()
	{
		if(timer > spawnTime)
		{
			timer = 0;
			Spawn();
			// Waves grow by one until they reach 3: with spawnCount 1, Start and the timed waves
			// spawn 1, 1, 2, 3, 3 and so on.
			if(spawnCount <=2){
				spawnCount++;
			}
		}
		else
		{
			timer += Time.deltaTime;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// Private methods
	///////////////////////////////////////////////////////////////////////////

	void Spawn()
	{
		for(int i = 0; i < spawnCount; i ++)
		{
			// Float Random.Range includes both ends, so offsets run from -spawnSpread to
			// spawnSpread: spread 5 gives -5..5.
			Vector3 spawnPosition = new Vector3(tform.position.x + Random.Range(-spawnSpread, spawnSpread), tform.position.y, tform.position.z + Random.Range(-spawnSpread, spawnSpread));
			Bot bot = ((GameObject)Instantiate(botPrefab, spawnPosition, botPrefab.transform.rotation)).GetComponent<Bot>();
			// Set right after Instantiate, which is before the bot's Start reads target.
			bot.target = botTarget;
		}
	}
}
