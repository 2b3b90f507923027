/*
 * Loads asset bundles one at a time through a FIFO queue of LoadTask objects, caches the results
 * by resolved path and hands them to callbacks. It covers pooled instances for characters, effects
 * and sounds, scene switching, scene dependency lists, and UI views, atlases and fonts. StartLoad
 * enqueues a task. CheckCacheAndLoad serves the queue head from the caches, or starts
 * LoadResource, which downloads with WWW, stores the asset and calls CheckCacheAndLoad again so
 * the callback comes from the cache; LoadNext then dequeues and moves on. The inProgressTask field
 * is the only lock, and while it is set new requests wait in the queue. Progress is exposed
 * through loading (hundredths of a percent, -1 when idle), the dependency records, and the current
 * WWW or scene task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using UnityEngine;
using Object = UnityEngine.Object;


namespace Utils
{
    /// <summary>
    /// Works as both the resource manager and a tick receiver; the tick is used only while a level
    /// loads, when Update polls timerFunction.
    /// </summary>
    public class ResourceManager : Interface.Base.IResourceManager, Interface.Base.ITick
    {
        /// <summary>
        /// Key prefixes are joined with an id or name and passed through Driver.GetPath; the
        /// resolved string is both the download URL and the cache key. Character, effect, sound and
        /// shader keys get no extension, while UI keys get .assetbundle appended by GetUIResPath.
        /// </summary>
        private const string charaKeyHead = "charactor/";
        private const string sceneKeyHead = "scene_new/";
        private const string effectKeyHead = "effect/";
        private const string shaderKeyHead = "shader/";
        private const string soundKeyHead = "sound/";
        private const string uiViewKeyHead = "ui/view/";
        private const string uiAtlasKeyHead = "ui/atlas/";
        private const string uiFontKeyHead = "ui/font/";

        /// <summary>
        /// Decides how a loaded bundle is stored and which callback the cache branch of
        /// CheckCacheAndLoad calls. DepObject and SceneShader are set on a task after construction,
        /// since the constructors produce only the first four kinds.
        /// </summary>
        public enum SourceType : int
        {
            GameObject,
            Object,
            Scene,
            Dependencies,
            DepObject,
            SceneShader,
        }

        /// <summary>
        /// One queued request. When isSingle is true, the task uses one shared cached object in
        /// sourceLoaded; when false, it uses a pool in sourceQueueLoaded from which each request
        /// takes its own instance.
        /// </summary>
        public class LoadTask
        {
            public string path;
            public bool isSingle;
            public int sceneId;
            public SourceType type;
            public GameObjectLoadHandler gameObjectCallBack;
            public ObjectLoadHandler objectCallBack;
            public SceneLoadHandler sceneCallBack;
            public TextLoadHandler textCallBack;
            public AsyncOperation operation;
            /// <summary>
            /// Set after download and kept on the task so that scene and dependency bundles can be
            /// unloaded later.
            /// </summary>
            public AssetBundle bundle;
            public bool isShowLoading;

            public LoadTask()
            {
            }

            public LoadTask(string pathI, GameObjectLoadHandler handler, bool single = true)
            {
                type = SourceType.GameObject;
                path = pathI;
                gameObjectCallBack = handler;
                isSingle = single;
            }

            public LoadTask(string pathI, ObjectLoadHandler handler, bool single = true)
            {
                type = SourceType.Object;
                path = pathI;
                objectCallBack = handler;
                isSingle = single;
            }

            /// <summary>
            /// Scene tasks resolve their own path as scene_new/&lt;id&gt;.assetbundle, so two
            /// requests for one id share a cache entry.
            /// </summary>
            public LoadTask(int sceneId, SceneLoadHandler handler, bool single = true)
            {
                type = SourceType.Scene;
                this.sceneId = sceneId;
                this.path = Driver.GetPath(sceneKeyHead + sceneId + ".assetbundle");
                this.sceneCallBack = handler;
                this.isSingle = single;
            }

            /// <summary>
            /// Dependency lists are always single: the split text lines are cached once in
            /// sourceLoaded.
            /// </summary>
            public LoadTask(string path, TextLoadHandler handler)
            {
                type = SourceType.Dependencies;
                this.path = path;
                this.textCallBack = handler;
                this.isSingle = true;
            }
        }
        /// <summary>
        /// A pool refills when it drops below POOL_SIZE_MIN items and then grows by POOL_SIZE_MAX;
        /// EnlargeTaskPool uses the same pair.
        /// </summary>
        private const int POOL_SIZE_MAX = 10;
        private const int POOL_SIZE_MIN = 2;

        /// <summary>
        /// Original localScale of each GameObject loaded by LoadResource, keyed by path, so that
        /// ReturnCharactor can restore the scale of pooled instances.
        /// </summary>
        private IDictionary<string, SourceInfo> sourceInfo;
        /// <summary>
        /// Single-instance cache keyed by resolved path, holding an instantiated GameObject, a raw
        /// bundle main asset, or a string[] of dependency lines.
        /// </summary>
        private IDictionary<string, System.Object> sourceLoaded;
        //缓存回收item
        private IDictionary<string, Queue<UnityEngine.Object>> sourceQueueLoaded;
        //记录整个场景相关
        private IDictionary<string, LoadTask> sourceDepLoaded;
        /// <summary>
        /// FIFO of pending tasks. The head stays in the queue while it loads and is removed by
        /// LoadNext or by the error path in LoadResource.
        /// </summary>
        private Queue<LoadTask> preloadQueue;
        private Queue<LoadTask> taskPool;
        /// <summary>
        /// The task at the queue head that CheckCacheAndLoad or LoadResource is currently handling.
        /// </summary>
        private LoadTask mTask;
        private MonoBehaviour ticker;

        /// <summary>
        /// Non-null while a task is being served, and in that case StartLoad only enqueues, which
        /// keeps loads strictly one at a time. A scene task keeps it set until the level has
        /// finished loading.
        /// </summary>
        private LoadTask inProgressTask;
        /// <summary>
        /// True from the scene task's cache delivery until the poll installed by LoadLevel sees the
        /// level loaded.
        /// </summary>
        private bool mLevelLoading;
        private LoadTask mSceneTask;
        public LoadTask SceneTask
        {
            get
            {
                return mSceneTask;
            }
        }
        /// <summary>
        /// The running download, read by loadingProgress; it is null between downloads.
        /// </summary>
        private WWW mWWW;
        private List<LoadTask> loadedTasks;
        /// <summary>
        /// Unloads the previous scene bundle together with its objects and drops its cache entry.
        /// It is replaced each time a new scene bundle arrives.
        /// </summary>
        private Action DestroyLastScene;
        /// <summary>
        /// Destroys the cached main object of the previous scene's dependency set; it is run and
        /// cleared at the start of the next LoadCompleteDepObject.
        /// </summary>
        private Action DestroySceneObject;
        /// <summary>
        /// URL of the dependency list whose objects are loading. When non-null it makes isLoading
        /// true and selects the DepLoadRecord used for progress.
        /// </summary>
        private string depCurLoad;
        
        //记录场景加载数据
        public class DepLoadRecord
        {
            /// <summary>
            /// Count rises as each non-empty line of a dependency list is queued, and Loaded rises
            /// as each of those objects arrives; loadingProgress divides the two.
            /// </summary>
            public int Count;
            public int Loaded;
        }
        /// <summary>
        /// Holds one record per dependency-list URL, present only from the list's arrival until its
        /// main object is delivered. A second arrival for the same URL while a record is present is
        /// ignored.
        /// </summary>
        private Dictionary<string, DepLoadRecord> depRecordDic;

        /// <summary>
        /// Must be called before any other member, because it allocates every collection. tickI
        /// runs all coroutines and, for scene loads, must be a TickManager.
        /// </summary>
        public void Setup(MonoBehaviour tickI)
        {
            this.ticker = tickI;

            sourceLoaded = new Dictionary<string, object>();
            sourceQueueLoaded = new Dictionary<string, Queue<Object>>();

            preloadQueue = new Queue<LoadTask>();
            taskPool = new Queue<LoadTask>();
            loadedTasks = new List<LoadTask>();
            sourceInfo = new Dictionary<string, SourceInfo>();

            sourceDepLoaded = new Dictionary<string, LoadTask>();
            depRecordDic = new Dictionary<string, DepLoadRecord>();

            EnlargeTaskPool();
        }

        /// <summary>
        /// Enqueues first so the task is kept. If another task holds inProgressTask, this one is
        /// reached later through LoadNext or LoadResource.
        /// </summary>
        private void StartLoad(LoadTask loadTask)
        {
            preloadQueue.Enqueue(loadTask);

            if (inProgressTask != null)
            {
                return;
            }

            if (preloadQueue.Count > 0)
            {
                CheckCacheAndLoad();
            }
        }

        private void CheckCacheAndLoad()
        {
            // Peeks without removing, because the head is dequeued only after its callback has
            // run.
            mTask = preloadQueue.Peek();
            inProgressTask = mTask;
            // When the path is in neither store, it is downloaded. LoadResource stores the result
            // and calls back into this method, which then takes the cached branch.
            if (!sourceLoaded.ContainsKey(mTask.path) && !sourceQueueLoaded.ContainsKey(mTask.path))
            {
                ticker.StartCoroutine(LoadResource());
                return;
            }
            else
            {
                // Single tasks receive the shared cached object itself, so every caller of one
                // path gets the same instance.
                if (mTask.isSingle)
                {
                    switch (mTask.type)
                    {
                        case SourceType.GameObject:
                            mTask.gameObjectCallBack((sourceLoaded[mTask.path]) as GameObject);
                            break;
                        case SourceType.Object:
                            mTask.objectCallBack((sourceLoaded[mTask.path] as Object));
                            break;
                        // A scene task frees unused assets and then calls LoadLevel. The early
                        // return leaves inProgressTask set and the task queued, so nothing else
                        // loads until LoadLevel's poll calls LoadNext.
                        case SourceType.Scene:
                            if (!mLevelLoading)
                            {
                                mLevelLoading = true;
                                mSceneTask = mTask;
                                // Binds the task into the delegate handed to UnloadUnusedAssets,
                                // which runs it once unloading completes.
                                Func<LoadTask, Action> loadLevel = delegate (LoadTask task)
                                {
                                    return delegate ()
                                    {
                                        DebugUtil.Log("start load level:" + task.sceneId);
                                        LoadLevel(task);
                                    };
                                };
                                ticker.StartCoroutine(UnloadUnusedAssets(loadLevel(mTask)));
                            }
                            else
                            {
                                // A second scene task that reaches the head while a level is
                                // loading is only logged; the return below leaves it at the head.
                                DebugUtil.Log("warning scene " + mTask.sceneId + " not loading");
                            }
                            return;
                        case SourceType.Dependencies:
                            mTask.textCallBack((sourceLoaded[mTask.path] as string[]));
                            break;
                        case SourceType.DepObject:
                            mTask.objectCallBack((sourceLoaded[mTask.path] as Object));
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // For pooled tasks, the pool is topped up first and the caller then gets the
                    // oldest instance. Example: a pool of 1 grows to 11, and the caller takes one,
                    // leaving 10.
                    EnlargeSourcePool(mTask.path);
                    mTask.gameObjectCallBack(sourceQueueLoaded[mTask.path].Dequeue() as GameObject);
                }
                // The lock is cleared only here, after the callbacks above have run. Any StartLoad
                // made inside those callbacks therefore only enqueues behind the current task.
                inProgressTask = null;
                LoadNext();
            }
        }

        //未加载资源时使用此方法
        private IEnumerator LoadResource()
        {
            // Re-peeks the head, which is the task CheckCacheAndLoad chose, since nothing else can
            // start while inProgressTask is set.
            mTask = preloadQueue.Peek();
            inProgressTask = mTask;
            string fixPath = mTask.path;
            mWWW = new WWW(fixPath);
            using (WWW w = mWWW)
            {
                // Waits until the WWW finishes; the using block disposes it once the body ends.
                yield return w;

                // Clears the lock so that the CheckCacheAndLoad calls below can serve this task or
                // the next one.
                inProgressTask = null;
                mWWW = null;

                mTask = preloadQueue.Peek();

                // On failure the task is dropped, the next one is started, and only then is the
                // caller told through NotifyLoadFailed. The next task may already have been
                // delivered, if it was cached, before this failure callback runs.
                if (!string.IsNullOrEmpty(w.error))
                {
                    LoadTask failedTask = preloadQueue.Dequeue();
                    DebugUtil.LogError(fixPath + ": " + w.error);
                    if (preloadQueue.Count > 0)
                    {
                        CheckCacheAndLoad();
                    }
                    NotifyLoadFailed(failedTask);
                    yield break;
                }

                // Dependency lists are stored as lines split on CRLF with empty lines removed; for
                // example, two CRLF-terminated lines give a two-element array. CheckCacheAndLoad
                // then finds the list cached and calls textCallBack.
                if (mTask.type == SourceType.Dependencies)
                {
                    sourceLoaded[mTask.path] = (w.text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                    CheckCacheAndLoad();
                    yield break;
                }
                UnityEngine.Object asset;
                // A GameObject is cached as an inactive clone of the bundle's main asset rather
                // than as the asset itself, and its scale is recorded for later restoration.
                if (mTask.type == SourceType.GameObject)
                {
                    asset = GameObject.Instantiate(w.assetBundle.mainAsset);
                    GameObject go = asset as GameObject;
                    go.SetActive(false);
                    sourceInfo[mTask.path] = new SourceInfo(go.transform.localScale);
                }
                else
                {
                    asset = w.assetBundle.mainAsset;
                }
                // Keeps cached objects alive across the level changes made by LoadLevel.
                GameObject.DontDestroyOnLoad(asset);

                // A pooled path starts with this one instance, and EnlargeSourcePool adds clones
                // when instances are handed out.
                if (mTask.isSingle)
                {
                    sourceLoaded[mTask.path] = asset;
                }
                else
                {
                    Queue<UnityEngine.Object> objectQueue = new Queue<UnityEngine.Object>();
                    objectQueue.Enqueue(asset);
                    sourceQueueLoaded[mTask.path] = objectQueue;
                }

                mTask.bundle = w.assetBundle;

                // Scene bundles stay loaded. The previous scene's cleanup runs now, and this
                // scene's cleanup is stored for the next scene bundle; it unloads with true so
                // objects from the bundle are destroyed as well.
                if (mTask.type == SourceType.Scene)
                {
                    if (DestroyLastScene != null)
                    {
                        DestroyLastScene();
                    }

                    Func<LoadTask, Action> del = (lt) =>
                     {
                         //void(*)(void)
                         return () =>
                         {
                             lt.bundle.Unload(true);//卸载无用的bundle.
                             DestroySource(lt.path, true, false);//清除缓存的prefab.
                         };
                     };
                    DestroyLastScene = del(mTask);
                }
                else if (mTask.type == SourceType.DepObject)
                {
                    // Dependency bundles stay loaded until DestroyDepBundle unloads them after the
                    // scene's main object arrives.
                    loadedTasks.Add(mTask);
                    if (sourceDepLoaded.ContainsKey(mTask.path))
                    {
                        //临时策略,加载过和cleanupdependencies的时候,bundle有可能还在,就先移除,等待测试验证
                        DebugUtil.LogError("sourceDepLoaded.ContainsKey  " + mTask.path);
                        // An older entry for the same path has its bundle unloaded without
                        // destroying its loaded objects, and is then replaced.
                        sourceDepLoaded[mTask.path].bundle.Unload(false);
                        sourceDepLoaded.Remove(mTask.path);
                    }
                    sourceDepLoaded.Add(mTask.path, mTask);
                }
                else if (mTask.type == SourceType.SceneShader)
                {
                    // The scene shader bundle loads all its assets and stays loaded;
                    // sceneShaderTask prevents a second request.
                    w.assetBundle.LoadAll();
                }
                else
                {
                    // Other bundles are unloaded at once with false, which frees the bundle while
                    // keeping the cached asset or clone usable.
                    w.assetBundle.Unload(false);
                    loadedTasks.Add(mTask);
                }
                // Re-enters the dispatcher. The path is now cached, so the callback runs and the
                // queue advances.
                CheckCacheAndLoad();
            }
        }

        public void DestroyAllResources()
        {
        }

        /// <summary>
        /// Removes the finished head and serves the next one; callers must clear inProgressTask
        /// before calling this.
        /// </summary>
        private void LoadNext()
        {
            preloadQueue.Dequeue();
            if (preloadQueue.Count > 0)
            {
                CheckCacheAndLoad();
            }
        }

        /// <summary>
        /// A failed task still gets one call, with null, or with an empty array for dependency
        /// lists. The default branch covers Object, DepObject and SceneShader tasks.
        /// </summary>
        private void NotifyLoadFailed(LoadTask task)
        {
            switch (task.type)
            {
                case SourceType.GameObject:
                    if (task.gameObjectCallBack != null) task.gameObjectCallBack(null);
                    break;
                case SourceType.Scene:
                    if (task.sceneCallBack != null) task.sceneCallBack(null);
                    break;
                case SourceType.Dependencies:
                    if (task.textCallBack != null) task.textCallBack(new string[0]);
                    break;
                default:
                    if (task.objectCallBack != null) task.objectCallBack(null);
                    break;
            }
        }

        /// <summary>
        /// Adds POOL_SIZE_MAX blank tasks when fewer than POOL_SIZE_MIN are pooled, so the call
        /// from Setup fills the empty pool with 10.
        /// </summary>
        private void EnlargeTaskPool()
        {
            if (taskPool.Count < POOL_SIZE_MIN)
            {
                for (int i = 0; i < POOL_SIZE_MAX; i++)
                {
                    taskPool.Enqueue(new LoadTask());
                }
            }
        }

        /// <summary>
        /// Each clone is made from the previous clone rather than from the head, then deactivated
        /// and kept across level loads like the original. The pool must be non-empty, because Peek
        /// is called first.
        /// </summary>
        private void EnlargeSourcePool(string path)
        {
            if (sourceQueueLoaded.ContainsKey(path) && sourceQueueLoaded[path].Count < POOL_SIZE_MIN)
            {
                Object obj = sourceQueueLoaded[path].Peek();
                for (int i = 0; i < POOL_SIZE_MAX; i++)
                {
                    obj = GameObject.Instantiate(obj);
                    if (obj is GameObject)
                    {
                        (obj as GameObject).SetActive(false);
                    }
                    GameObject.DontDestroyOnLoad(obj);
                    sourceQueueLoaded[path].Enqueue(obj);
                }
            }
        }
        #region 人物数解析

        /// <summary>
        /// Characters are pooled, so each request gets its own instance.
        /// </summary>
        public void GetCharactor(int id, GameObjectLoadHandler CallBack)
        {
            string key = Driver.GetPath(charaKeyHead + id);
            LoadTask task = new LoadTask(key, delegate (GameObject go)
            {
                // Briefly activating the inactive instance lets Unity run its components'
                // activation callbacks, such as Awake, before it is deactivated again. Effect
                // components, including inactive ones, are then started before the caller receives
                // the instance.
                go.SetActive(true);
                go.SetActive(false);
                CharacterContainer cc = NGUITools.AddMissingComponent<CharacterContainer>(go);
                cc.ConfigManager(this);
                EffectPlayInfo[] epis = go.GetComponentsInChildren<EffectPlayInfo>(true);
                foreach (EffectPlayInfo epi in epis)
                {
                    epi.Play();
                }
                CallBack(go);
            }, false);
            StartLoad(task);
        }

        /// <summary>
        /// Undoes changes made by gameplay and by GetCharactor before pooling an instance, and
        /// restores the scale recorded when the path was first loaded.
        /// </summary>
        public void ReturnCharactor(int id, GameObject source)
        {
            CharacterContainer cc = source.GetComponent<CharacterContainer>();
            if (cc != null)
            {
                UnityEngine.Object.Destroy(cc);
            }
            EffectPlayInfo[] epis = source.GetComponentsInChildren<EffectPlayInfo>();
            foreach (EffectPlayInfo epi in epis)
            {
                epi.Stop();
            }
            Collider collider = source.GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = true;
            }
            // Expects an Animator on the root object.
            source.GetComponent<Animator>().speed = 1;
            
            if (source.rigidbody != null)
            {
                source.rigidbody.useGravity = true;
            }
            LayerHelper.SetLayer(source, 0);

            string path = Driver.GetPath(charaKeyHead + id);
            if (source != null && sourceInfo.ContainsKey(path))
            {
                source.transform.localScale = sourceInfo[path].localScale;
            }
            
            ReturnPoolSource(charaKeyHead, id, source);
        }

        #endregion

        public void ReturnEffect(int id, GameObject source)
        {
            ReturnPoolSource(effectKeyHead, id, source);
        }

        public void ReturnSound(int id, GameObject source)
        {
            ReturnPoolSource(soundKeyHead, id, source);
        }

        /// <summary>
        /// Puts an instance back into the pool for its path, creating the pool if needed. A
        /// destroyed or null object is only logged, and an object already queued is not added
        /// again, so returning it twice leaves one entry.
        /// </summary>
        private void ReturnPoolSource(string pathI, int id, GameObject go)
        {
            if (!go)
            {
                DebugUtil.Log("empty pool source returned:" + pathI);
                return;
            }
            string path = Driver.GetPath(pathI + id);
            if (!sourceQueueLoaded.ContainsKey(path))
            {
                sourceQueueLoaded[path] = new Queue<UnityEngine.Object>();
            }
            if (!sourceQueueLoaded[path].Contains(go))
            {
                // Detaching stops the pooled object from being destroyed or moved along with its
                // former parent.
                if (go.transform != null && go.transform.parent != null)
                {
                    go.transform.parent = null;
                }
                sourceQueueLoaded[path].Enqueue(go);
                go.SetActive(false);
            }
        }

        #region Level处理

        //reset操作从资源全部加载完之后才开始.
        public void GetScene(int id, List<LoadInfo> loadInfos, SceneLoadHandler CallBack)
        {
            // Resets progress. A value of 0 for loading marks batch progress as active for
            // isLoading; loadTotal then grows by the LoadInfo count and by each dependency line,
            // and loadCount by each finished item.
            loading = 0;
            loadPath = "Scene " + id;
            loadTotal = 0;
            loadCount = 0;
            DebugUtil.Log("begin getScene:" + id);
            // Queues the shared shader bundle ahead of the scene bundle and its dependencies; this
            // happens only on the first call.
            LoadSceneShaders();
            

            //因为需要在level entry里实例出角色和标签.所以必须放在DependencyObject标签实例出来之后进行


            LoadTask task = new LoadTask(id, (Object o) =>
            {
                loading = 100;
            }, true);
            // The scene task blocks the queue until the level is loaded, so the dependency list
            // queued below is fetched only after the level switch completes.
            task.isShowLoading = true;
            StartLoad(task);

            // Example: 3 LoadInfos and a dependency list of 5 lines give a loadTotal of 8; after 2
            // items, loading is 2*10000/8 = 2500, which loadingProgress reads as 0.25.
            int taskCount = loadInfos == null ? 0 : loadInfos.Count;
            loadTotal += taskCount;


            // Runs once the scene's main object arrives. Static geometry under a child named
            // static is combined for batching and icon resources are freed. The batch loads then
            // finish before the caller gets the scene object and a garbage collection runs.
            LoadCompleteDepObject(sceneKeyHead, id.ToString(), delegate (GameObject go)
            {
                DebugUtil.Log("LoadCompleteDepObject " + (go ? go.name : "null"));
                if (go && go.transform && go.transform.FindChild("static"))
                {
                    Transform trans = go.transform.FindChild("static");
                    StaticBatchingUtility.Combine(trans.gameObject);
                }
                ReclyIconResouces();
                BatchLoadSources(loadInfos, delegate ()
                {
                    CallBack(go);
                    System.GC.Collect();
                }); // if null call back directly
            });
        }

        /// <summary>
        /// Counts completions across all LoadInfos and calls callBack once every one has reported;
        /// a null or empty list calls back at once. When done, loading returns to -1, so isLoading
        /// falls through to its other checks.
        /// </summary>
        public void BatchLoadSources(List<LoadInfo> loadInfos, Action callBack)
        {
            if (loadInfos == null || loadInfos.Count == 0)
            {
                loading = -1;
                callBack();
                return;
            }
            loadPath = "Character/Effect/Audio/UI";

            int count = 0;
            int total = loadInfos.Count;

            GameObjectLoadHandler handler = delegate (GameObject o)
            {
                // count tracks only this batch. loadCount and loadTotal are shared with dependency
                // progress, so the percentage covers the whole scene load.
                count++;
                loading = ++loadCount * 10000 / loadTotal;
                if (count >= total)
                {
                    loading = -1;
                    callBack();
                }
            };
            foreach (LoadInfo info in loadInfos)
            {
                switch (info.type)
                {
                    case LoadType.CHARACTER:

                        int idCha = ((info as CharacterLoadInfo).id);
                        string pathCha = Driver.GetPath(charaKeyHead + idCha);

                        // Pooled assets are loaded only to warm the pool: the fresh instance goes
                        // straight back through ReturnPoolSource, and handler receives null.
                        LoadTask taskCha = new LoadTask(pathCha, delegate (GameObject go)
                        {
                            ReturnPoolSource(charaKeyHead, idCha, go);
                            handler(null);
                        }, false);
                        StartLoad(taskCha);
                        break;
                    case LoadType.EFFECT:

                        int idEff = ((info as EffectLoadInfo).id);
                        string pathEff = Driver.GetPath(effectKeyHead + (info as EffectLoadInfo).id);

                        LoadTask taskEff = new LoadTask(pathEff, delegate (GameObject go)
                        {
                            ReturnPoolSource(effectKeyHead, idEff, go);
                            handler(null);
                        }, false);
                        StartLoad(taskEff);
                        break;
                    case LoadType.UI:
                        UILoadInfo uiInfo = info as UILoadInfo;
                        switch (uiInfo.uiLoadType)
                        {
                            case UILoadType.ATLAS:
                                // UI loads pass their object to handler, which runs at once if the
                                // object is already cached.
                                GetUIAtlas(uiInfo.name, handler);
                                break;
                            case UILoadType.VIEW:
                                GetUIView(uiInfo.name, handler);
                                break;
                            default:
                                handler(null);
                                break;
                        }
                        break;
                    case LoadType.SOUND:

                        int idSou = ((info as SoundLoadInfo).id);
                        string pathSou = Driver.GetPath(soundKeyHead + idSou);

                        LoadTask taskSou = new LoadTask(pathSou, delegate (GameObject go)
                        {
                            ReturnPoolSource(soundKeyHead, idSou, go);
                            handler(null);
                        }, false);
                        StartLoad(taskSou);
                        break;
                    case LoadType.FONT:
                        FontLoadInfo ftInfo  = (info as FontLoadInfo);
                        GetUIFont(ftInfo.name, handler);
                        break;
                    // Unknown types still report, so count can reach total.
                    default:
                        handler(null);
                        break;
                }
            }
        }

        
        /// <summary>
        /// Loads a .dep text list for key, queues every listed object as a DepObject, then queues
        /// the main object. Because the queue is FIFO, all listed bundles are loaded and kept
        /// before the main object is downloaded. Once the main object arrives, callBack runs and
        /// the listed bundles are unloaded.
        /// </summary>
        private void LoadCompleteDepObject(string folder, string key, GameObjectLoadHandler callBack)
        {
            string url = Driver.GetPath(folder + key + ".dep");
            if (DestroySceneObject != null)//销毁上个场景的关联对象
            {
                DestroySceneObject();
                DestroySceneObject = null;
            }
            // This callback runs inside CheckCacheAndLoad while inProgressTask is still set, so
            // every StartLoad below only enqueues. As a result, mainObjTask is assigned before
            // handler can run.
            LoadTask task = new LoadTask(url, delegate (string[] str)
            {
                this.depCurLoad = url;
                if (depRecordDic.ContainsKey(url))//already loading
                {
                    DebugUtil.LogWarning(url + " is Loading!!!");
                    return;
                }
                depRecordDic.Add(url, new DepLoadRecord());
                DepLoadRecord record = depRecordDic[url];
                List<string> LoadCom = new List<string>();
                DebugUtil.Log("mark: new list");
                foreach (string s in str)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        record.Count++;
                        loadTotal++;
                        // Each finished object raises both its record and the shared counters. The
                        // returned path is kept for DestroyDepBundle.
                        string p = GetDepObject(folder, s, o =>
                        {
                            record.Loaded++;
                            loadCount++;
                            loading = (loadCount * 10000) / loadTotal;//重要
                        });
                        LoadCom.Add(p);
                    }
                }
                DebugUtil.Log("mark: foreach");
                LoadTask mainObjTask = null;
                GameObjectLoadHandler handler = delegate (GameObject go)
                {
                    if (go) go.SetActive(true);
                   //清理通过dep载入的捆绑
                    DestroySceneObject = () =>
                    {
                        // Destroys the main object cached under its path when the next dependency
                        // load starts.
                        DestroySource(mainObjTask.path, mainObjTask.isSingle, false);
                    };

                    callBack(go);
                    //删除捆绑
                    DestroyDepBundle(LoadCom);

                    // Removing the record and clearing depCurLoad ends dependency progress
                    // reporting and allows this URL to be loaded again.
                    depRecordDic.Remove(url);
                    depCurLoad = null;
                    DebugUtil.Log(string.Format("mark: url-{0} path:{1}",url, mainObjTask.path));
                };
                DebugUtil.Log("mark: new1");
                mainObjTask = GetMainObject(folder, key, handler);
            });
            task.isShowLoading = false;
            StartLoad(task);
        }

        /// <summary>
        /// Main objects live under the folder's common/ subfolder as a single GameObject task. The
        /// task is returned so the caller knows its cache path and isSingle for later cleanup.
        /// </summary>
        private LoadTask GetMainObject(string folder, string key, GameObjectLoadHandler callBack)
        {
            string path = Driver.GetPath(folder + "common/" + key + ".assetbundle");
            LoadTask loadTask = new LoadTask(path, callBack);
            StartLoad(loadTask);
            return loadTask;
        }

        /// <summary>
        /// A plain Object task is retagged as DepObject, so that LoadResource keeps its bundle in
        /// sourceDepLoaded.
        /// </summary>
        public void GetDepObject(string path, ObjectLoadHandler callBack)
        {
            LoadTask task = new LoadTask(path, callBack);
            task.type = SourceType.DepObject;
            StartLoad(task);
        }


        /// <summary>
        /// Returns the resolved path, which identifies the entry in sourceDepLoaded.
        /// </summary>
        public string GetDepObject(string folder, string key, ObjectLoadHandler callBack)
        {
            string path = Driver.GetPath(folder + "common/" + key + ".assetbundle");
            GetDepObject(path, callBack);
            return path;
        }

        //加载场景用到的shader
        private LoadTask sceneShaderTask;
        /// <summary>
        /// sceneShaderTask is assigned only here and no method of this class clears it, so the
        /// shader bundle is requested at most once per manager. The path equals sceneKeyHead plus
        /// shader.assetbundle.
        /// </summary>
        public void LoadSceneShaders()
        {
            if (sceneShaderTask == null)
            {
                string shader = Driver.GetPath("scene_new/shader.assetbundle");
                sceneShaderTask = new LoadTask(shader, delegate(Object o) { });
                sceneShaderTask.type = SourceType.SceneShader;
                StartLoad(sceneShaderTask);
            }
        }
        #endregion
        /// <summary>
        /// Frees two icon groups before a scene's batch loads begin.
        /// </summary>
        private void ReclyIconResouces()
        {
            IconUtils.DestroyIconResource("Icon_Goods");
            IconUtils.DestroyIconResource("Icon_Skill");
        }

        /// <summary>
        /// True while Resources.UnloadUnusedAssets runs, so that UnloadResource does not start a
        /// second pass.
        /// </summary>
        private bool isUnloading = false;

        /// <summary>
        /// Id of the pending timer task from UnloadResource; 0 means there is none.
        /// </summary>
        private int unLoadTaskId = 0;

        /// <summary>
        /// callBack runs before isUnloading is cleared, so for a scene task the level load starts
        /// while the flag is still true.
        /// </summary>
        private IEnumerator UnloadUnusedAssets(Action callBack)
        {
            isUnloading = true;
            yield return Resources.UnloadUnusedAssets();
            callBack();
            isUnloading = false;
        }

        /// <summary>
        /// Polled by Update on each tick while a level loads, and null otherwise.
        /// </summary>
        private System.Action timerFunction;
        /// <summary>
        /// Starts the level named by the scene id, registers for ticks and installs a poll. When
        /// Application.isLoadingLevel turns false, the poll clears the scene state and the lock,
        /// unregisters, and calls LoadNext, which finally dequeues the scene task.
        /// </summary>
        private void LoadLevel(LoadTask taskI)
        {
            Application.LoadLevel(taskI.sceneId.ToString());
            (ticker as TickManager).AddTick(this);
            Func<Action> setLoaded = delegate ()
            {
                return delegate ()
                {
                    if (Application.isLoadingLevel == false)
                    {
                        mLevelLoading = false;
                        mSceneTask = null;
                        DebugUtil.Log("level complete:" + taskI.sceneId);
                        inProgressTask = null;
                        (ticker as TickManager).RemoveTick(this);
                        timerFunction = null;
                        LoadNext();
                    }
                    else
                    {
                        DebugUtil.Log("levelLoading------");
                    }
                };
            };
            timerFunction = setLoaded();
        }

        /// <summary>
        /// Effects are pooled, so each caller gets its own instance.
        /// </summary>
        public void GetEffect(int id, GameObjectLoadHandler CallBack)
        {
            string key = Driver.GetPath(effectKeyHead + id);
            LoadTask task = new LoadTask(key, CallBack, false);
            StartLoad(task);
        }

        /// <summary>
        /// Shaders are single, so every caller gets the same cached object.
        /// </summary>
        public void GetShader(string name, ObjectLoadHandler CallBack)
        {
            string key = Driver.GetPath(shaderKeyHead + name);
            LoadTask task = new LoadTask(key, CallBack);
            StartLoad(task);
        }

        /// <summary>
        /// Sounds are pooled in the same way as effects.
        /// </summary>
        public void GetSound(int id, GameObjectLoadHandler CallBack)
        {
            string key = Driver.GetPath(soundKeyHead + id);
            LoadTask task = new LoadTask(key, CallBack, false);
            StartLoad(task);
        }

        #region UI

        /// <summary>
        /// Builds keyHead plus name plus .assetbundle before resolving it; for example, ui/atlas/
        /// with a name gives ui/atlas/&lt;name&gt;.assetbundle.
        /// </summary>
        private string GetUIResPath(string keyHead, string name)
        {
            string keyGap = keyHead + name + ".assetbundle";
            
            return Driver.GetPath(keyGap);
        }

        /// <summary>
        /// Views are single: a cached view is returned directly, so callers share one instance. A
        /// null or empty name returns without calling CallBack.
        /// </summary>
        public void GetUIView(string name, GameObjectLoadHandler CallBack)
        {
            if (name == null || name == string.Empty) { return; }

            GameObject goRes = GetUIViewRes(name);
            if (goRes != null)
            {
                CallBack(goRes);
                return;
            }

            string url = GetUIResPath(uiViewKeyHead ,name);
            if (url == null) { return; }

            LoadTask task = new LoadTask(url, delegate (GameObject go)
            {
                // Renames the cached clone to the requested name, replacing the name Instantiate
                // gave it.
                go.name = name;
                CallBack(go);
            });
            StartLoad(task);
        }

        public void GetUIAtlas(string name, GameObjectLoadHandler CallBack,bool isShowLoading = false)
        {
            if (name == null || name == string.Empty) { return; }

            UIAtlas resAtlas = GetUIAtlasRes(name);
            if (resAtlas != null)
            {
                CallBack(resAtlas.gameObject);
                return;
            }

            string url = GetUIResPath(uiAtlasKeyHead, name);
            if (url == null) { return; }

            LoadTask task = new LoadTask(url, delegate (GameObject go)
            {
                go.name = name;
                CallBack(go);
            });

            // Lets an atlas load count toward isLoading while it is the active task.
            task.isShowLoading = isShowLoading;
            StartLoad(task);
        }

        public void GetUIFont(string name, GameObjectLoadHandler CallBack)
        {
            if (name == null || name == string.Empty) { return; }
            UIFont resFont = GetUIFontRes(name);
            if (resFont != null)
            {
                CallBack(resFont.gameObject);
                return;
            }

            string url = GetUIResPath(uiFontKeyHead, name);
            if (url == null) { return; }

            LoadTask task = new LoadTask(url, delegate (GameObject go)
            {
                go.name = name;
                CallBack(go);
            });
            StartLoad(task);
        }

        /// <summary>
        /// A cache lookup that loads nothing; it returns null if the view has not been loaded.
        /// </summary>
        public GameObject GetUIViewRes(string name)
        {
            string key = GetUIResPath(uiViewKeyHead, name);
            if (key == null) { return null; }

            if (sourceLoaded.ContainsKey(key))
            {
                GameObject go = sourceLoaded[key] as GameObject;
                return go;
            }
            return null;
        }
        /// <summary>
        /// Returns the UIAtlas component of the cached atlas object, or null if the atlas is not
        /// cached.
        /// </summary>
        public UIAtlas GetUIAtlasRes(string name)
        {
            UIAtlas atlasRes = null;
            string key = GetUIResPath(uiAtlasKeyHead, name);
            if (key == null) { return null; }

            if (sourceLoaded.ContainsKey(key))
            {
                GameObject go = sourceLoaded[key] as GameObject;
                atlasRes = go.GetComponent<UIAtlas>();
            }
            return atlasRes;
        }
        /// <summary>
        /// Returns the UIFont component of the cached font object, or null if the font is not
        /// cached.
        /// </summary>
        public UIFont GetUIFontRes(string name)
        {
            UIFont fontRes = null;
            string key = GetUIResPath(uiFontKeyHead, name);
            if (key == null) { return null; }

            if (sourceLoaded.ContainsKey(key))
            {
                GameObject go = sourceLoaded[key] as GameObject;
                fontRes = go.GetComponent<UIFont>();
            }
            return fontRes;
        }
        #endregion

        /// <summary>
        /// When isBundle is set, only the cache entry is forgotten and the object stays alive.
        /// Otherwise a single entry is destroyed and removed; if there is no single entry, the pool
        /// for the path is destroyed and removed. Unknown paths do nothing.
        /// </summary>
        private void DestroySource(string path, bool isSingle, bool isBundle = false)
        {
            if (isBundle)
            {
                sourceLoaded.Remove(path);
                return;
            }
            if (isSingle && sourceLoaded.ContainsKey(path))
            {
                Destroy(sourceLoaded[path] as Object);
                sourceLoaded.Remove(path);
            }
            else
            {
                if (sourceQueueLoaded.ContainsKey(path))
                {
                    foreach (Object obj in sourceQueueLoaded[path])
                    {
                        Destroy(obj);
                    }
                    sourceQueueLoaded.Remove(path);
                }
            }
        }
        
        /// <summary>
        /// Unloads each dependency bundle with false, so objects built from it stay alive, and
        /// forgets its record and cache entry. A path with no record is only logged.
        /// </summary>
        private void DestroyDepBundle(List<string> LoadCom)
        {
            foreach (string c in LoadCom)
            {
                LoadTask l;
                if (sourceDepLoaded.TryGetValue(c, out l))
                {
                    l.bundle.Unload(false);
                    sourceDepLoaded.Remove(c);
                    DestroySource(l.path, l.isSingle, true);
                }
                else
                {
                    DebugUtil.LogError("? can not get in sourceDepLoaded " + c);
                }
            }
        }
        /// <summary>
        /// Null does nothing. In play mode a GameObject is detached first, because Destroy takes
        /// effect only at the end of the frame and the object would otherwise stay in its parent's
        /// hierarchy until then. Outside play mode DestroyImmediate is used instead.
        /// </summary>
        public void Destroy(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                if (Application.isPlaying)
                {
                    if (obj is GameObject)
                    {
                        GameObject go = obj as GameObject;
                        go.transform.parent = null;
                    }
                    GameObject.Destroy(obj);
                }
                else
                {
                    GameObject.DestroyImmediate(obj);
                }
            }
        }

        public void DestroyUIView(string viewName, string atlasName)
        {
            DestroyUIView(viewName);
            DestroyUIAtlas(atlasName);
        }
        /// <summary>
        /// In play mode only, strips a cached view of its event handlers and BaseView components
        /// and hides it. The object stays in sourceLoaded, so a later GetUIView returns this same
        /// instance.
        /// </summary>
        public void DestroyUIView(string name)
        {
            Debug.Log("DestroyUIView" + name);
            if (Application.isPlaying)
            {
                string key = Driver.GetPath(uiViewKeyHead + name + ".assetbundle");
                if (key != null && sourceLoaded.ContainsKey(key))
                {
                    GameObject go = sourceLoaded[key] as GameObject;
                    if (go != null)
                    {
                        // Replacing the delegate lists drops the references that the view's
                        // handlers held.
                        UIButton[] buttons = go.GetComponentsInChildren<UIButton>(true);
                        foreach (UIButton button in buttons)
                        {
                            button.onClick = new List<EventDelegate>();
                        }

                        UIToggle[] toggles = go.GetComponentsInChildren<UIToggle>(true);
                        foreach (UIToggle toggle in toggles)
                        {
                            toggle.onChange = new List<EventDelegate>();
                        }

                        UIInput[] inputs = go.GetComponentsInChildren<UIInput>(true);
                        foreach (UIInput input in inputs)
                        {
                            input.onChange = new List<EventDelegate>();
                            input.onSubmit = new List<EventDelegate>();
                        }

                        UIEventListener[] listeners = go.GetComponentsInChildren<UIEventListener>(true);
                        foreach (UIEventListener listener in listeners)
                        {
                            listener.onClick = null;
                            listener.onDoubleClick = null;
                            listener.onDrag = null;
                            listener.onDragOut = null;
                            listener.onDragOver = null;
                            listener.onDrop = null;
                            listener.onHover = null;
                            listener.onKey = null;
                            listener.onPress = null;
                            listener.onScroll = null;
                            listener.onSelect = null;
                            listener.onSubmit = null;
                        }
                        // Includes inactive children, so BaseView scripts on hidden parts of the
                        // view are destroyed too.
                        Component[] youcomponents = go.GetComponentsInChildren(typeof(BaseView), true);
                        foreach (Component comp in youcomponents)
                        {
                            if (comp != null)
                            {
                                Destroy(comp);
                            }
                        }

                        Destroy(go.GetComponent(typeof(BaseView)));

                        go.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// name may list several atlases separated by '|'; for example, a|b frees two. Split always
        /// returns at least one element, so any non-null name enters the loop. Each atlas's
        /// material reference is cleared before its object is destroyed, and a delayed unused-asset
        /// pass is then scheduled.
        /// </summary>
        public void DestroyUIAtlas(string name)
        {
            string[] keys = name.Split('|');
            if (keys.Length > 0)
            {
                foreach (string key in keys)
                {
                    string keygap = Driver.GetPath(uiAtlasKeyHead + key + ".assetbundle");
                    if (keygap != null)
                    {
                        if (sourceLoaded.ContainsKey(keygap))
                        {
                            GameObject go = sourceLoaded[keygap] as GameObject;
                            UIAtlas atlas = go.GetComponent<UIAtlas>();
                            if (atlas != null)
                            {
                                atlas.spriteMaterial = null;
                            }
                        }
                        DestroySource(keygap, true, false);
                    }
                }
                UnloadResource();
            }
        }
        /// <summary>
        /// Splits on '|' like DestroyUIAtlas, but does not clear materials.
        /// </summary>
        public void DestoryFont(string name)
        {
            string[] keys = name.Split('|');
            if (keys.Length > 0)
            {
                foreach (string key in keys)
                {
                    string keygap = Driver.GetPath(uiFontKeyHead + key + ".assetbundle");
                    if (keygap != null)
                    {
                        DestroySource(keygap, true, false);
                    }
                }
                UnloadResource();
            }
        }

        /// <summary>
        /// Destroys sound pools by id; an empty list does nothing and schedules no unload.
        /// </summary>
        public void DestroySounds(List<int> ids)
        {
            if (ids.Count > 0)
            {
                List<string> keys = ids.ConvertAll((int id) => { return Driver.GetPath(soundKeyHead + id); });
                foreach (string key in keys)
                {
                    if (key != null)
                    {
                        DestroySource(key, false, false);
                    }
                }
                UnloadResource();
            }
        }

        public void DetroyCharacter()
        {
        }

        /// <summary>
        /// Debounced: any pending timer is cancelled and replaced, so several destroys in a row
        /// lead to one Resources.UnloadUnusedAssets pass. When the timer fires, the pass is skipped
        /// if a task holds the lock or an unload is already running.
        /// </summary>
        private void UnloadResource()
        {
            if (unLoadTaskId > 0)
            {
                TimerUtils.ins.DelTask(unLoadTaskId);
            }
            unLoadTaskId = TimerUtils.ins.AddTask(1, delegate ()
            {
                unLoadTaskId = 0;
                if (inProgressTask == null && !isUnloading)
                {
                    ticker.StartCoroutine(UnloadUnusedAssets(delegate () { }));
                }
            }, 1);
        }

        public bool levelLoading
        {
            get
            {
                return mLevelLoading;
            }
        }
        
        //只是各个load的状态, 
        public bool isLoading
        {
            get
            {
                // Checked in order: batch progress (loading within 0..10000), then an active
                // dependency list, then the isShowLoading flag of the current task or the scene
                // task.
                if (loading >= 0 && loading <= 10000)
                {
                    return true;
                }
                else if (depCurLoad != null)
                {
                    return true;
                }
                else if (inProgressTask != null)
                {
                    return inProgressTask.isShowLoading; 
                }
                else if (SceneTask != null)
                {
                    return SceneTask.isShowLoading; 
                }
                return false;
            }
        }

        /// <summary>
        /// Uses the same precedence as isLoading. Example: a loading value of 2500 gives 0.25, and
        /// a dependency record with 3 of 12 loaded also gives 0.25.
        /// </summary>
        public float loadingProgress
        {
            get
            {
                if (loading >= 0 && loading <= 10000)//类BacthSources
                {
                    return (float)loading / 10000;
                }
                DepLoadRecord record;
                if (depCurLoad != null && depRecordDic.TryGetValue(depCurLoad, out record))//依赖load
                {
                    return ((float)record.Loaded) / record.Count;
                }
                else if (inProgressTask != null && mWWW != null)//基本load
                {
                    return mWWW.progress;
                }
                else if (SceneTask != null && SceneTask.operation != null)//场景
                {
                    return SceneTask.operation.progress;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the label for whichever source loadingProgress is currently reading.
        /// </summary>
        public string loadingPath
        {
            get
            {
                if (loading >= 0 && loading <= 10000)//类BacthSources
                {
                    return loadPath;
                }
                else if (depCurLoad != null)//依赖load
                {
                    return depCurLoad;
                }
                else if (inProgressTask != null)//基本load
                {
                    return inProgressTask.path;
                }
                else if (SceneTask != null)//场景
                {
                    return SceneTask.path;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Batch progress in hundredths of a percent (0..10000); -1 means no batch is in progress.
        /// </summary>
        public int loading = -1;
        
        public string loadPath = string.Empty;

        /// <summary>
        /// Denominator and numerator for loading, shared by GetScene, BatchLoadSources and
        /// dependency loads.
        /// </summary>
        public int loadTotal;
        public int loadCount;

        /// <summary>
        /// Tick entry point that runs the level-load poll while LoadLevel has one installed.
        /// </summary>
        public void Update(int count, float deltaTime)
        {
            if (timerFunction != null)
            {
                timerFunction();
            }
        }
    }
}
