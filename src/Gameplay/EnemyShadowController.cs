/*
 * Keeps a shadow object at the offset from this object that it had in Awake, moving it every frame
 * without changing its rotation.
 */
using UnityEngine;

namespace Gameplay
{
    public class EnemyShadowController : MonoBehaviour
    {
        public GameObject shadow;
        private Vector3 dolech;
        private void Awake()
        {
            this.dolech = shadow.transform.position - this.transform.position;
        }
        // Update is called once per frame
        void Update()
        {
            shadow.transform.position = this.transform.position + this.dolech;
        }
    }
}
