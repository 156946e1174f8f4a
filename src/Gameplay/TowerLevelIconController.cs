/*
 * Periodically flips a level icon by tweening its x scale to the negative and back, scheduling
 * each flip through CustomInvoke with a first delay of 2 and then a random value from 5 to 9.
 */
using UnityEngine;
using DG.Tweening;
using MyCustom;

namespace Gameplay {
	public class TowerLevelIconController : CustomMonoBehaviour {
		private int delayTime = 2;
		private Vector3 startScale = Vector3.zero;

		private void OnEnable () {
			delayTime = 2;
			InvokeEffect ();
			// Restores the captured scale in case the object was disabled partway through a flip.
			if (!startScale.Equals (Vector3.zero)) {
				transform.localScale = startScale;
			}
		}

		private void OnDisable () {
			CustomCancelInvoke ();
		}

		private void RankEffect () {
			if (startScale.Equals (Vector3.zero)) {
				startScale = transform.localScale;
			}
			Sequence sq = DOTween.Sequence ();
			sq.Append (transform.DOScale (new Vector3 (-startScale.x, startScale.y, 0f), 0.5f));
			sq.Append (transform.DOScale (startScale, 0.5f));
			InvokeEffect ();
		}

		private void InvokeEffect () {
			CustomInvoke (RankEffect, delayTime);
			delayTime = Random.Range (5, 10);
		}
	}
}
