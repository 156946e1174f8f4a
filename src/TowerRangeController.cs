using UnityEngine;

/// <summary>
/// Shared range indicator that follows its assigned tower each frame and parks at (-10, 10, 0) when
/// that tower is gone or HideRange is called with it. HideRange acts only when given the tower
/// being tracked, so hiding a different tower leaves the indicator in place. Sizes are passed to
/// RangeCircleController on the max and min circle objects. While the object is selected in the
/// editor, a translucent red min circle is cloned from the max circle and drawn one sorting order
/// above it, or it is destroyed when haveRangeAttackMin is off.
/// </summary>
public class TowerRangeController : MonoBehaviour {
	public GameObject tower;
	public bool haveRangeAttackMin = false;
	public GameObject rangeAttackMax;
	public GameObject rangeAttackMin;
	// Update is called once per frame
	void Update () {
		if( tower != null ){
			transform.position = tower.transform.position;
		}
		else{
			HideRange(null);
		}
	}

	public void OnDrawGizmosSelected(){
            if (haveRangeAttackMin)
            {
                if(rangeAttackMin == null && rangeAttackMax != null){
                    rangeAttackMin = Instantiate(rangeAttackMax);
                    rangeAttackMin.transform.parent = transform;
                    rangeAttackMin.name = "RangeAttackMin";
                    rangeAttackMin.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0.2f);
					rangeAttackMin.GetComponent<SpriteRenderer>().sortingLayerName = rangeAttackMax.GetComponent<SpriteRenderer>().sortingLayerName;
					rangeAttackMin.GetComponent<SpriteRenderer>().sortingOrder = rangeAttackMax.GetComponent<SpriteRenderer>().sortingOrder+1;
            	}
            }
            else
            {
                if (rangeAttackMin != null)
                    DestroyImmediate(rangeAttackMin);
            }
	}

	public void SetRangeAttackMax(float size){
		rangeAttackMax.GetComponent<RangeCircleController>().Size = size;
	}

	public void SetRangeAttackMin(float size){
		rangeAttackMin.GetComponent<RangeCircleController>().Size = size;
	}

	public void ShowRange(){
		if( tower!= null )
			transform.position = tower.transform.position;
	}

	public void HideRange(GameObject towerInUse){
		if( towerInUse == tower ){
			tower = null;
			transform.position = new Vector3(-10,10,0);
		}
	}


}
