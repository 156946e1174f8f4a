/*
 * Lets a tower that boosts others link to nearby damaging towers and pass them its bonus damage
 * percent. Once StartInteract has run, each unpaused frame fills free slots up to
 * maxInteractionTower with the nearest eligible towers from GameData's active tower list, marks
 * them as connected and reapplies the current bonus. HellfireStart and HellfireEnd switch that
 * bonus between two parameter values. Each link is drawn with a LineTowerConnectionController from
 * a pool that grows by cloning the template line. The reset methods release links on sell, upgrade
 * or restart, and SetTowersInteracted lets an upgraded tower adopt the previous tower's links.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    [RequireComponent (typeof (TowerController))]
	public class TowerInteractionsController : MonoBehaviour
	{
	    public List<TowerController> availableInteractionTowers = new List<TowerController>();
	    public List<TowerController> interactionTowers = new List<TowerController>();
	    /// <summary>
	    /// Towers disconnected through DisconnectTowerCutRoad, which FindNearTowers will not
	    /// reconnect.
	    /// </summary>
	    public List<TowerController> cutRoadTowers = new List<TowerController>();
	    public LineTowerConnectionController lineConnection;
		private TowerController towerController;
		private int bonusDamagePercent;
		public int maxInteractionTower;
		private bool isStartInteract;
		/// <summary>
		/// Link radius in world units, set by StartInteract from the tower's attack range in
		/// hundredths.
		/// </summary>
		private float range = 3f;
		private int CountInteractionTower
		{
			get
			{
				return interactionTowers.Count;
			}
		}
		[SerializeField]
		private List<LineTowerConnectionController> lineConnections = new List<LineTowerConnectionController>();
		private bool isAddFirstLine;
		private bool isCheckedWhenUpdate;

		private void Start ()
		{
			towerController = GetComponent<TowerController> ();
			AddFirstLine ();
		}

		private void AddFirstLine ()
		{
			// Runs only once, and it is called from both Start and SetTowersInteracted so the
			// template is registered whichever runs first.
			if (!isAddFirstLine) {
				lineConnection.Awake ();
				isAddFirstLine = true;
				lineConnection.gameObject.SetActive (false);
				if (null == towerController) {
					towerController = GetComponent<TowerController> ();
				}
				lineConnection.towerScale = towerController.transform.localScale.x;
				lineConnection.towerInteractionsController = this;
				lineConnections.Add (lineConnection);
			}
		}

		private void Update ()
		{
			if (GameData.Instance.IsPause) {
				return;
			}

			if (isStartInteract) {
				FindNearTowers ();
                UpdateBonusDamage();
			}
		}

		public void ResetWhenSellTower ()
		{
			foreach (var towerInteract in interactionTowers) {
				towerInteract.isConnectedToOtherTower = false;
				towerInteract.bonusDmgPercent = 0;
			}
			// Clears the receivers' flags and bonus first, because ResetWhenUpgrade alone leaves
			// them connected for an upgraded tower to adopt.
			ResetWhenUpgrade ();
		}

		public void RestartGame ()
		{
			ResetWhenSellTower ();
		}

		public void ResetWhenUpgrade ()
		{
			isStartInteract = false;
			interactionTowers.Clear ();
			foreach (var line in lineConnections) {
				line.Reset();
			}
			cutRoadTowers.Clear ();
			availableInteractionTowers.Clear ();
		}

		public void StartInteract (int range)
		{
			// For example, 300 becomes a radius of 3 units.
			this.range = ((float)range / 100);
			isStartInteract = true;
			bonusDamagePercent = towerController.tower.damageBonusPercent;
			maxInteractionTower = towerController.tower.maxInteraction;
		}

		public void DisconnectTower (TowerController tower)
		{
			tower.isConnectedToOtherTower = false;
			tower.bonusDmgPercent = 0;
			tower.connectedTower = null;
			interactionTowers.Remove (tower);
			tower.lineTowerConnectionController.Reset ();
		}

		public void HellfireStart ()
		{
			bonusDamagePercent = towerController.tower.damageBonusPercentHellfire;
		}

		public void HellfireEnd ()
		{
			bonusDamagePercent = towerController.tower.damageBonusPercent;
		}

		public void DisconnectTowerCutRoad (TowerController towerCutRoad)
		{
			DisconnectTower (towerCutRoad);
			// Blacklists the tower so FindNearTowers skips it on later frames.
			if (!cutRoadTowers.Contains (towerCutRoad)) {
				cutRoadTowers.Add (towerCutRoad);
			}
		}

		public void SetTowersInteracted (List<TowerController> interactedTowers)
		{
			AddFirstLine ();
			foreach (var tower in interactedTowers) {
				interactionTowers.Add (tower);
				ConnectEffect (tower);
				tower.connectedTower = towerController;
			}
		}

		private void FindNearTowers ()
		{
			// On the first update only, pushes connection data to towers that were adopted through
			// SetTowersInteracted.
			if (!isCheckedWhenUpdate) {
				isCheckedWhenUpdate = true;
				if (interactionTowers.Count > 0) {
					foreach (var tower in interactionTowers) {
						TranInforToTowerInteraction (tower);
					}
				}
			}

			if (CountInteractionTower < maxInteractionTower) {
				availableInteractionTowers.Clear ();
				foreach (var tower in GameData.Instance.listActiveTower) {
					// Eligible towers are within range, not this tower, not linked to any booster,
					// able to deal damage and not blacklisted.
					if ((transform.position - tower.transform.position).sqrMagnitude <= range * range
					    && tower != towerController
					    && !tower.isConnectedToOtherTower
					    && tower.hasDamage
					    && !cutRoadTowers.Contains (tower)) {
						availableInteractionTowers.Add (tower);
					}
				}

				// Sorting nearest first means free slots go to the closest towers.
				SorttingInteractionTowers (availableInteractionTowers);

				foreach (var tower in availableInteractionTowers) {
					if (CountInteractionTower < maxInteractionTower) {
						AddInteractTower (tower);
						ConnectEffect (tower);
					}
				}

				availableInteractionTowers.Clear ();
			}

		}

		private void AddInteractTower (TowerController tower)
		{
			TranInforToTowerInteraction (tower);
			interactionTowers.Add (tower);
		}

		private void TranInforToTowerInteraction (TowerController tower)
		{
			tower.isConnectedToOtherTower = true;
			tower.connectedTower = towerController;
			tower.bonusDmgPercent = bonusDamagePercent;
		}

        private void UpdateBonusDamage()
        {
            if (interactionTowers.Count > 0)
            {
                foreach (TowerController tower in interactionTowers)
                {
                    tower.bonusDmgPercent = bonusDamagePercent;
                }
            }
        }

        private void RevertDamageForAllTowers()
        {
            
        }

		private void ConnectEffect (TowerController towerToConnect)
		{
			LineTowerConnectionController line = GetALine ();
			line.targetTower = towerToConnect;
			line.Connect2Point (transform.position, towerToConnect.transform.position);
			towerToConnect.lineTowerConnectionController = line;
		}

		private LineTowerConnectionController GetALine ()
		{
			LineTowerConnectionController line = null;
			// The last inactive line in the pool is picked.
			foreach (var lineCTL in lineConnections) {
				if (!lineCTL.gameObject.activeSelf) {
					line = lineCTL;
				}
			}
			// With no free line, the template line, its end effect and its node particle are
			// cloned under the same parents and the new line joins the pool.
			if (null == line) {
				line = Instantiate (lineConnection.gameObject).GetComponent<LineTowerConnectionController> ();
				line.transform.parent = lineConnection.transform.parent;
				line.transform.localScale = lineConnection.transform.localScale;
				line.transform.localPosition = lineConnection.transform.localPosition;
				GameObject lineTargetPoint = Instantiate (lineConnection.endLineEffect.gameObject);
				lineTargetPoint.transform.parent = lineConnection.transform.parent;
				lineTargetPoint.transform.localScale = lineConnection.transform.localScale;
				line.endLineEffect = lineTargetPoint;
				lineConnection.endLineEffect.gameObject.SetActive (true);
				GameObject nodeParticle = Instantiate (lineConnection.nodeParticle.gameObject);
				line.nodeParticle = nodeParticle.GetComponent<ParticleSystem> ();
				nodeParticle.transform.parent = lineConnection.nodeParticle.gameObject.transform.parent;
				nodeParticle.transform.localScale = lineConnection.nodeParticle.gameObject.transform.localScale;
				nodeParticle.transform.localPosition = lineConnection.nodeParticle.gameObject.transform.localPosition;
				lineConnection.nodeParticle.Play ();
				lineConnections.Add (line);
			}
			line.Active ();
			return line;
		}

		private void SorttingInteractionTowers (List<TowerController> listTowers)
		{
			List<float> listDistance = new List<float>();
			foreach (var tower in listTowers) {
				float distance = (transform.position - tower.transform.position).sqrMagnitude;
				listDistance.Add (distance);
			}

			// Insertion sort on squared distance that swaps both lists together, e.g. [4, 1, 9]
			// becomes [1, 4, 9]; the strict comparison keeps equal distances in their original
			// order.
			for (int i = 0; i < listDistance.Count; i++) {
				for (int j = i; j > 0; j--) {
					
					float distanceCurrent = listDistance [j];
					float distanceBefore = listDistance [j - 1];
					TowerController towerCurrent = listTowers [j];
					TowerController towerBefore = listTowers [j - 1];

					if (distanceCurrent - distanceBefore < 0) {
						float distance = distanceCurrent;
						listDistance [j] = distanceBefore;
						listDistance [j - 1] = distance;
						TowerController tower = towerCurrent;
						listTowers [j] = towerBefore;
						listTowers [j - 1] = tower;
					} else {
						break;
					}

				}
			}
		}
	}
}
