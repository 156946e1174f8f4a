/*
 * Base that keeps a list of member objects for group subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WorldMap
{
    public class GroupController : MonoBehaviour
    {
        public List<GameObject> listMemebers = new List<GameObject>();
    }
}
