/*
 * Engine entry point. Start sets up JSON, keeps the context object alive across scene loads,
 * registers the act types for JSON, and replaces the render pipeline manager. On the first start,
 * it adds SkRoot to the context, creates the game scene, runs the ready callback and then
 * initialises the render features. The static accessors all go through root, so they need Start to
 * have run. Unity's Update drives the game scene, and destroying the component releases the scene
 * and the pipeline manager.
 */
using System;
using fastJSON;
using System.Collections.Generic;
using UnityEngine;
using Reflection = fastJSON.Reflection;

namespace SelveVia
{
	public class SkRoot : MonoBehaviour
	{
		public const string EmptySceneName = "Empty";
		
		/// <summary>
		/// This is set by Start. The static accessors dereference it and throw
		/// NullReferenceException before Start has run.
		/// </summary>
		public static SkRoot root;
		
		protected GameObject mContextGo;
		protected Action mOnEngineReady;
		public static bool IsEditor;
		
		private IxsaRaScene mGameScene;
		public static ISKGameScene Scene
		{
			get { return root.mGameScene; }
		}

		public static ISkCamera Camera
		{
			get { return root.mGameScene.Camera; }
		}

		internal static IxsaRaScene SceneImp
		{
			get { return root.mGameScene; }
		}

		internal static SKCamera CameraImp
		{
			get { return root.mGameScene.Camera; }
		}

		public static ISkRenderPipLine RenderPipLine;

		public static void Start(GameObject context, Action OnReady)
		{
			JsonUtil.InitJson();
			DontDestroyOnLoad(context);
			InitJsonTypeCache();

			// The previous manager's features are switched off before it is replaced, so each
			// Start creates a fresh, uninitialised manager.
			if (RenderPipLine != null)
			{
				RenderPipLine.Destroy();
			}

			RenderPipLine = new RenderPipLineManager();

			if (root == null)
			{
				// When the context already has an SkRoot, root is set to that component, but Init
				// is not run and OnReady is not called.
				if (!context.TryGetComponent<SkRoot>(out root))
				{
					root = context.AddComponent<SkRoot>();
					root.mContextGo = context;

					root.mOnEngineReady += OnReady;
					root.Init();
				}
			}
		}

		private void Init()
		{
			mGameScene = new IxsaRaScene();

			if (mOnEngineReady != null)
			{
				// The ready callback runs before render features are registered. Calls to
				// SetRenderFeature made inside it therefore find no names and do nothing.
				mOnEngineReady();
				mOnEngineReady = null;
			}

			if (RenderPipLine != null)
			{
				RenderPipLine.Init(_dynamicRenderFeatureNames);
			}

		}

		protected void Update()
		{
			if (mGameScene != null)
				mGameScene.Update();
		}

		void LateUpdate()
		{
		}

		void FixedUpdate()
		{
		}

		/// <summary>
		/// The scene is destroyed before the pipeline manager is released and cleared.
		/// </summary>
		void Destroy()
		{
			mGameScene.Destroy();
			mGameScene = null;

			if (RenderPipLine != null)
			{
				RenderPipLine.Destroy();
				RenderPipLine = null;				
			}
		}

		void OnDestroy()
		{
			Destroy();
		}

		private static void InitJsonTypeCache()
		{
			// Each act type's full name is mapped to its type, so fastJSON data carrying these
			// names becomes instances of these classes.
			Reflection.Instance.AddMapping(typeof(SKActActorEffect).FullName, typeof(SKActActorEffect));
			Reflection.Instance.AddMapping(typeof(SKActAnimator).FullName, typeof(SKActAnimator));
			Reflection.Instance.AddMapping(typeof(SKActLinkEffect).FullName, typeof(SKActLinkEffect));
			Reflection.Instance.AddMapping(typeof(SKActSceneEffect).FullName, typeof(SKActSceneEffect));
			Reflection.Instance.AddMapping(typeof(SKActSoundEffect).FullName, typeof(SKActSoundEffect));
			Reflection.Instance.AddMapping(typeof(SKActProjectileEffect).FullName, typeof(SKActProjectileEffect));
		}

		private readonly List<string> _dynamicRenderFeatureNames;
		public SkRoot()
		{ 
			// This list is filled when AddComponent constructs the component, so it is ready
			// before Init passes it to the render pipeline.
			_dynamicRenderFeatureNames = new List<string>()
			{
				"TransparentPreDepth"
			};
		}
	}
}
