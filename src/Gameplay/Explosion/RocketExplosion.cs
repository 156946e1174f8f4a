/*
 * Pooled rocket explosion. On each enable, it switches its AudioSource on or off by the sound
 * setting, then after timeLife seconds hands itself back to SpawnExplosion's rocket pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Middle;

namespace Gameplay.Explosion
{
	public class RocketExplosion : MonoBehaviour
	{
		public float timeLife = 3f;
		private void OnEnable()
		{
			if (GetComponent<AudioSource>() != null)
			{
				transform.GetComponent<AudioSource>().enabled = Config.Instance.Sound;
			}
			StartCoroutine(PushToPool(timeLife));
		}
		IEnumerator PushToPool(float deltaTime)
		{
			yield return new WaitForSeconds(deltaTime);
			SpawnExplosion.Current.PushAirCraftRocketExplosion(this.gameObject);
		}
	}
}
