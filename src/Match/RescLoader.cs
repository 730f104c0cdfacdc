/*
 * Loads a match's resources as a list of typed load delegates, run in the order they were added.
 * Loading runs them either all at once or, in the async loader, one per frame through a coroutine.
 * Resources are queued with AddResc or the static ADD helpers, and callers poll isDone and
 * loadRatio for progress. Break empties the queue. A failed load is logged and counted like a
 * successful one, so loading always runs to the end of the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;



namespace Match
{
    public class RescAsyncLoader : RescLoader
    {
        public RescAsyncLoader(MonoBehaviour gc)
        {
            this.gcLoad = gc;
        }

        public MonoBehaviour gcLoad { get; private set; }

        private Coroutine loadRoutine;

        /// <summary>
        /// Returns at once; the loads happen over later frames on the given MonoBehaviour, so check
        /// isDone for completion.
        /// </summary>
        public override bool Loading()
        {
            loadRoutine = gcLoad.StartCoroutine(LoadAsync());

            return true;
        }

        public override void Break()
        {
            // Stops the running load instance, if any.
            if (loadRoutine != null)
            {
                // Stopping midway leaves isDone false and loadCount at the number already loaded.
                gcLoad.StopCoroutine(loadRoutine);
                loadRoutine = null;
            }

            base.Break();
        }

        IEnumerator LoadAsync()
        {
            LOG("[LOAD.A] {0} : game resc({1:00}) load starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);

            this.isDone = false;
            this.loadCount = 0;
            // Waits a frame before the first load and one after each, plus one after the last log,
            // so isDone is set only after n + 2 frame yields for n resources.
            yield return null;

            for (int i = 0; i < rescCount; i++)
            {
                IGameResc resc = rescList[i];

                bool bLoadValue = resc.Load();

                loadCount++;

                LOG("[LOAD.A] {0} : game resc({1:00}.{2}) load step {3}", Now(), loadCount, resc.type.ToString(), ((bLoadValue == true) ? "ok!" : "failed!"));

                yield return null;
            }

            LOG("[LOAD.A] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);
            yield return null;

            isDone = true;
        }
    }

    public class GameResc : IGameResc
    {
        public GameResc(RescType rcType, dgRescLoad rcLoad)
        {
            this.type = rcType;
            this.load = rcLoad;
        }

        #region IGameResc
        public RescType type { get; private set; }
        public dgRescLoad load { get; private set; }
        #endregion


        #region IGameResc Methods
        public bool Load()
        {
            // With no delegate the resource reports failure.
            if (load == null)
            {
                return false;
            }

            return load();
        }
        #endregion
    }

    public class RescLoader
    {
        // constructor
        public RescLoader()
        {
            this.isDone = false;
            if (null == rescList)
            {
                rescList = new List<IGameResc>(4);
            }
        }

        #region members.
        public bool isDone { get; protected set; }
        public List<IGameResc> rescList { get; protected set; }

        public int rescCount { get { return rescList.Count; } }
        public int loadCount { get; protected set; }
        /// <summary>
        /// One is added to both counts so progress never reads 0: with 4 resources it goes 0.2, 0.4
        /// and on up to 1, and an empty list reads 1.
        /// </summary>
        public float loadRatio { get { return Mathf.Clamp01((float)(this.loadCount + 1) / (float)(rescCount + 1)); } }
        #endregion

        #region Methods
        public virtual void AddResc(IGameResc resc)
        {
            if (resc != null)
            {
                rescList.Add(resc);
            }
        }

        public virtual bool Loading()
        {
            LOG("[LOAD.N] {0} : game resc({1:00}) load starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);

            this.isDone = false;
            this.loadCount = 0;

            for (int i = 0; i < rescCount; i++)
            {
                IGameResc resc = rescList[i];

                bool bLoadValue = resc.Load();

                // Counted whether the load succeeded or failed.
                loadCount++;

                LOG("[LOAD.N] {0} : game resc({1:00}.{2}) load step {3}", Now(), loadCount, resc.type.ToString(), ((bLoadValue == true) ? "ok!" : "failed!"));
            }

            LOG("[LOAD.N] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);

            isDone = true;

            return true;
        }

        public virtual void Break()
        {
            if (rescList != null)
            {
                rescList.Clear();
            }
        }

        public static void ADD(IGameResc gResc)
        {
            // Without an active loader on the match, the resource is dropped.
            if (Match.Instance.rescLoader != null)
            {
                Match.Instance.rescLoader.AddResc(gResc);
            }
        }

        public static void ADD(RescType rcType, dgRescLoad rcLoad)
        {
            ADD(new GameResc(rcType, rcLoad));
        }

        public static void LOG(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        public static string Now()
        {
            // Minutes, seconds and milliseconds of local time, for the load logs.
            return System.DateTime.Now.ToString(@"mm:ss.fff");
        }
        #endregion
    }
}
