/*
 * Forwards each Unity 3D trigger message to the matching public delegate, so other code can react
 * to this object's triggers.
 */
using System;
using UnityEngine;

namespace SyroLio.UI.Behaviours
{
    /// <summary>
    /// Unlike the 2D proxy, no components are enforced here; the object still needs a Collider for
    /// these messages to arrive.
    /// </summary>
    public class TriggerProxy : MonoBehaviour
    {
        public Action<Collider> OnColliderTriggerEnter;
        public Action<Collider> OnColliderTriggerStay;
        public Action<Collider> OnColliderTriggerExit;

        private void OnTriggerEnter(Collider coll)
        {
            ActionUtils.SafeInvoke(OnColliderTriggerEnter, coll);
        }

        private void OnTriggerStay(Collider coll)
        {
            ActionUtils.SafeInvoke(OnColliderTriggerStay, coll);
        }

        private void OnTriggerExit(Collider coll)
        {
            ActionUtils.SafeInvoke(OnColliderTriggerExit, coll);
        }
    }
}
