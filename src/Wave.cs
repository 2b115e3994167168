using UnityEngine;

public class Wave : MonoBehaviour
{
	//public properties
	public bool isFixedWave = false;
	
	public bool isWaitForWaveComplete = false;
	
	public int enemyCount = 0;
	
	public Vector2[] presetXPosArray;
	
	public EnemyType[] waveEnemyType;
	
	public bool isManeuverEnabled = true;
	
	public float waveSpawnTime = 0.75f;

	//public methods
	public EnemyBase GetNextEnemy()
	{
		// Random.Range excludes the upper bound, giving an index from 0 to Length - 1.
		int enemyIndex = Random.Range(0, waveEnemyType.Length);
		
		return GetNextEnemy(enemyIndex);
	}
	
	public EnemyBase GetNextEnemy(int index)
	{
		// For fixed waves, presetXPosArray must be at least as long as waveEnemyType.
		EnemyBase enemyBase = PoolManager.GetInstance().GetEnemyTypeFromPool(waveEnemyType[index]);
		if(enemyBase == null)
		{
			//need to refetch pool again cause no available object in pool
			Debug.Log("call here");
			// Retries with a fresh random index, so the requested index is not kept. With no free
			// enemy of any of the wave's types, returns null and that spawn is skipped.
			foreach(EnemyType type in waveEnemyType)
			{
				if(PoolManager.GetInstance().GetEnemyTypeFromPool(type) != null)
				{
					return GetNextEnemy();
				}
			}
			return null;
		}
		else
		{
			if(isFixedWave)
			{
				// A zero entry means no preset x for that enemy.
				if(presetXPosArray[index] != Vector2.zero)
				{
					enemyBase.presetXPos = presetXPosArray[index].x;
				}
			}
			return enemyBase;
		}
	}
}
