/*
 * Emulates separate program runs inside one test process. The static constructor points
 * PlayerPrefs at a temp folder for this process. Each test's constructor calls NewRun and then
 * wipes PlayerPrefs. NewRun resets the engine loop, clears the writable static fields of the
 * game's assemblies by reflection and reloads PlayerPrefs, so only saved data and engine state
 * carry over. Load, Click and Tap each run 0.5 s of frames after acting, and Find and TextOf
 * assert that what they look for exists.
 */
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts as a fresh run of the program with empty PlayerPrefs; NewRun starts the
    /// program again over what the last run saved.
    /// </summary>
    public abstract class GameTest
    {
        static GameTest()
        {
            // The process id in the folder name keeps two test processes from sharing one save
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", folder);
        }

        protected GameTest()
        {
            NewRun();
            // NewRun reloads whatever the last test saved, so DeleteAll must follow it for this
            // test to start empty.
            PlayerPrefs.DeleteAll();
        }

        protected static void NewRun()
        {
            EngineLoop.Reset();
            // The game's own static strings are kept, while the purchase manager's assembly has
            // its strings reset too.
            ResetStatics(typeof(GameApplication).Assembly, false);
            ResetStatics(typeof(AndroidInAppPurchaseManager).Assembly, true);
            PlayerPrefs.Reload();
            Scenes.Register();
        }

        protected static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            EngineLoop.Run(0.5f);
        }

        protected static void Click(string name)
        {
            // The assertion names the object when no active object of that name took the click.
            Assert.True(Input.Click(name), "no active object named " + name);
            EngineLoop.Run(0.5f);
        }

        protected static void Tap(float x, float y)
        {
            Input.Tap(new Vector3(x, y, 0f));
            EngineLoop.Run(0.5f);
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            T found = UnityEngine.Object.FindObjectOfType<T>();
            Assert.NotNull(found);
            return found;
        }

        protected static string TextOf(string name)
        {
            GameObject go = GameObject.Find(name);
            Assert.NotNull(go);
            UILabel label = go.GetComponent<UILabel>();
            // A UILabel is preferred over UI.Text, and an object with neither throws
            // NullReferenceException here.
            return label != null ? label.text : go.GetComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>
        /// Forgets what the last run held in static fields (singletons, current objects, flags), as a
        /// new process would; the engine's own clock and registries stay.
        /// </summary>
        private static void ResetStatics(Assembly assembly, bool strings)
        {
            foreach (Type type in assembly.GetTypes())
            {
                // Open generic types are skipped because their static fields cannot be set, and
                // the engine's namespaces are skipped so their state stays.
                if (!type.ContainsGenericParameters && type.Namespace != "UnityEngine" && type.Namespace != "UnityEngine.SceneManagement")
                {
                    ResetFields(type, strings);
                }
                // The closed singletons, e.g. Singleton<PlatformEvent>, hold the instances.
                if (type.BaseType != null && type.BaseType.IsGenericType && !type.BaseType.ContainsGenericParameters)
                {
                    // A closed base such as Singleton<X> is not returned by GetTypes, so it is
                    // reached through a derived type. One shared by several types is simply
                    // cleared again.
                    ResetFields(type.BaseType, strings);
                }
            }
        }

        private static void ResetFields(Type type, bool strings)
        {
            // With DeclaredOnly, each type clears only its own fields, and inherited ones are
            // cleared through the type that declares them.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Constants and readonly fields are never touched, and strings are left alone
                // unless the strings flag is set.
                if (field.IsLiteral || field.IsInitOnly || (field.FieldType == typeof(string) && !strings))
                {
                    continue;
                }
                // Value types get their default, such as 0 or false, and every other type gets
                // null.
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
    }
}
