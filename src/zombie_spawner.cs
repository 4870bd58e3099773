/*
 * Spawns zombies in waves. Each FixedUpdate counts _spawnSpeed down by 0.1, and at zero one zombie
 * is instantiated at every spawn point and a round is used up. Once the wave's rounds are gone,
 * _waitTime counts down, and then spawnLevel rises, capped at 10, and setLevel starts the next
 * wave.
 */
using UnityEngine;

public class zombie_spawner : MonoBehaviour
{
	[Range(20,200)]
	public float maxSpawnSpeed = 200;
	float spawnSpeed, _spawnSpeed;
	[Range(1,10)]
	public int spawnLevel = 1;
	
	public int zmMultiplayer = 5;
	int zmCount, _zmCount;
	
	[Range(10,100)]
	public float waitTime = 10;
	float _waitTime;
	
	public float speedDecrement = 10;
	
	public GameObject zombie;
	
	[SerializeField]
	public Transform[] spawnPoints;
	public AudioClip lvlSound;
	

	void Start ()
	{
		setLevel();
	}
	
	
	void FixedUpdate ()
	{
		if (_zmCount > 0)
		{
			
			if (_spawnSpeed > 0)
			{
				_spawnSpeed-=0.1f;
			} else
			{
				foreach (Transform spawn in spawnPoints)
				{
					Instantiate(zombie,spawn.position,Quaternion.identity);
				}
				_zmCount--;
				_spawnSpeed = spawnSpeed;
			}
		} else
		{
			if (_waitTime > 0)
			{
				_waitTime-=0.1f;
			} else
			{
				if (spawnLevel < 10)
					spawnLevel++;
				setLevel();
			}
		}
	}
	
	void setLevel ()
	{
		zmCount = zmMultiplayer * spawnLevel;
		// Level 1 uses maxSpawnSpeed exactly. With the defaults, level 3 gives 200 + 10 - 30 =
		// 180, about 1800 steps between rounds, and 5 * 3 = 15 rounds.
		spawnSpeed = maxSpawnSpeed + speedDecrement - speedDecrement * spawnLevel;
		_spawnSpeed = spawnSpeed;
		_zmCount = zmCount;
		_waitTime = waitTime;
		AudioSource.PlayClipAtPoint(lvlSound,transform.position);
	}
}
