/*
 * Object pools that reuse units instead of creating new ones. Pool<T> keeps idle units in a queue
 * and grows by one unit whenever Create finds the queue empty. Subclasses supply the unit factory:
 * new T for plain classes, or a prefab instance for GameObjects and MonoBehaviours. Those Unity
 * variants park idle units inactive under a container object and far from the scene. Call
 * InitializePoolOfGameObjects or InitializePoolOfMonoBehaviours instead of Initialize, so that the
 * prefab path and the container exist before any unit is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyroLio.UI;
using UnityEngine;

namespace SyroLio.Core
{
    public abstract class Pool<T>
    {
        protected Pool()
        {
            Units = new Queue<T>();
        }

        /// <summary>
        /// Holds only idle units; units handed out by Create are not tracked.
        /// </summary>
        protected readonly Queue<T> Units;

        /// <summary>
        /// Counts every unit the pool has built. For example, Initialize(5) followed by two Create
        /// calls leaves 3 queued and ActiveCount 2. A Create on an empty queue builds a new unit
        /// and raises Capacity to 6.
        /// </summary>
        protected int Capacity;

        public int ActiveCount
        {
            get { return Capacity - Units.Count; }
        }

        public int PoolCapacity
        {
            get { return Capacity; }
        }

        public bool IsEmpty
        {
            get { return Units.Count == 0; }
        }

        /// <summary>
        /// Yields idle units only, not the ones in use.
        /// </summary>
        public IEnumerable<T> Enumerator
        {
            get { return Units; }
        }

        public virtual void Initialize(int capacity)
        {
            Capacity = capacity;
            // Each unit goes through the same two steps as one built later in Create.
            for (int i = 0; i < capacity; i++)
            {
                T unit = InitAndHideUnit();
                unit = ProcessInitedUnit(unit);
                Units.Enqueue(unit);
            }
        }

        /// <summary>
        /// The queue is emptied without destroying its units; the Unity subclasses destroy them by
        /// destroying the container.
        /// </summary>
        public virtual void ReleasePool()
        {
            if (Units != null)
            {
                Units.Clear();
                Capacity = 0;
            }
        }

        protected virtual T ProcessInitedUnit(T unit)
        {
            return unit;
        }

        public abstract T InitAndHideUnit();

        public virtual T Create()
        {
            T unit;
            if (Units.Count == 0)
            {
                unit = InitAndHideUnit();
                unit = ProcessInitedUnit(unit);
                Capacity++;
            }
            else
            {
                unit = Units.Dequeue();
            }
            return unit;
        }

        public virtual T Release(T unit)
        {
            // A repeated release only warns, and the unit is still enqueued.
            if (Units.Contains(unit)) Debug.LogWarning("UNIT ALREADY RETURNED TO POOL");
            Units.Enqueue(unit);
            return unit;
        }
    }
    public class PoolOfObjects<T> : Pool<T> where T : new()
    {
        public PoolOfObjects()
            : base()
        {
        }

        public override T InitAndHideUnit()
        {
            return new T();
        }
    }
    public class PoolOfGameObjects : PoolOfObjects<GameObject>
    {
        public PoolOfGameObjects()
            : base()
        {
        }

        public Transform Container { get; private set; }

        public string PoolingUnitPrefabFilePath { get; private set; }

        /// <summary>
        /// Assigning the path and the container first is required, because Initialize calls
        /// InitAndHideUnit, which reads both.
        /// </summary>
        public void InitializePoolOfGameObjects(int capacity, string nameOfPool, string poolingUnitPrefabFilePath)
        {
            PoolingUnitPrefabFilePath = poolingUnitPrefabFilePath;
            Container = new GameObject("PoolOf" + nameOfPool).transform;
            Initialize(capacity);
        }

        public override GameObject InitAndHideUnit()
        {
            // Units are parented to Container and deactivated at creation, so Create must activate
            // them.
            GameObject unit = PrefabFactory.InstatiatePrefab(PoolingUnitPrefabFilePath);
            unit.transform.SetParent(Container, true);
            unit.gameObject.SetActive(false);
            return unit;
        }

        protected override GameObject ProcessInitedUnit(GameObject unit)
        {
            // Idle units are moved to (-100, -100, -100), away from the playable area.
            unit.transform.position = new Vector3(-100, -100, -100);
            return unit;
        }

        public override void ReleasePool()
        {
            base.ReleasePool();
            if (Container != null)
            {
                // Destroying the container also destroys every unit still parented under it,
                // including handed-out units that a caller has not reparented.
                GameObject.Destroy(Container.gameObject);
            }
        }

        public override GameObject Create()
        {
            GameObject unit = base.Create();
            // Create does not reparent the unit, so it stays under Container until the caller
            // moves it.
            unit.gameObject.SetActive(true);
            return unit;
        }

        public override GameObject Release(GameObject unit)
        {
            // Release reverses Create: it deactivates the unit, puts it back under Container and
            // parks it at the hidden position.
            GameObject result = base.Release(unit);
            result.gameObject.SetActive(false);
            result.transform.SetParent(Container, true);
            result.transform.position = new Vector3(-100, -100, -100);
            return result;
        }
    }
    /// <summary>
    /// Mirrors PoolOfGameObjects for component units: the prefab factory returns T directly, and
    /// the GameObject behind each unit is activated and hidden.
    /// </summary>
    public class PoolOfMonoBehaviours<T> : Pool<T> where T : MonoBehaviour
    {
        public PoolOfMonoBehaviours()
        {
        }

        public Transform Container { get; private set; }

        public string PoolingUnitPrefabFilePath { get; private set; }

        public void InitializePoolOfMonoBehaviours(int capacity, string nameOfPool, string poolingUnitPrefabFilePath)
        {
            PoolingUnitPrefabFilePath = poolingUnitPrefabFilePath;
            Container = new GameObject("PoolOf" + nameOfPool).transform;
            Initialize(capacity);
        }

        public override T InitAndHideUnit()
        {
            T unit = PrefabFactory.CreateInstance<T>(PoolingUnitPrefabFilePath);
            unit.transform.SetParent(Container, true);
            unit.gameObject.SetActive(false);
            return unit;
        }

        protected override T ProcessInitedUnit(T unit)
        {
            unit.transform.position = new Vector3(-100, -100, -100);
            return unit;
        }

        public override void ReleasePool()
        {
            base.ReleasePool();
            if (Container != null)
            {
                GameObject.Destroy(Container.gameObject);
            }
        }

        public override T Create()
        {
            T unit = base.Create();
            unit.gameObject.SetActive(true);
            return unit;
        }

        public override T Release(T unit)
        {
            T result = base.Release(unit);
            result.gameObject.SetActive(false);
            result.transform.SetParent(Container, true);
            result.transform.position = new Vector3(-100, -100, -100);
            return result;
        }
    }
}
