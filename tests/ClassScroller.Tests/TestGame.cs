using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Xunit;

// A Game that is disposed or collected makes the next one crash: games run one at a time and
// all stay referenced in TestGame.Kept.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClassScroller.Tests
{
    /// <summary>
    /// Game1 as Program runs it, given keys and the pad through SDL, stopped after some frames.
    /// </summary>
    class TestGame : Game1
    {
        public const int Down = 0x40000051, Up = 0x40000052, Right = 0x4000004F, Left = 0x40000050, Escape = 27, A = 97;
        static readonly List<TestGame> Kept = new List<TestGame>();
        static IntPtr pad;

        int frames;
        public int Updates;
        public float[] StartXs;
        public Action<TestGame> AfterUpdate, AfterDraw;

        /// <summary>
        /// Runs a game with the keys held from the first frame, the pad's left stick at SDL's
        /// padX and padY, and its buttons A and Back held as given.
        /// </summary>
        public static TestGame Play(int frames, int[] keys, Action<TestGame> setUp = null,
            short padX = 0, short padY = 0, bool padA = false, bool padBack = false)
        {
            TestGame game = new TestGame { frames = frames };
            Kept.Add(game);
            setUp?.Invoke(game);
            if (pad == IntPtr.Zero)
                pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            SDL_JoystickSetVirtualAxis(pad, 0, padX);
            SDL_JoystickSetVirtualAxis(pad, 1, padY);
            SDL_JoystickSetVirtualButton(pad, 0, (byte)(padA ? 1 : 0));
            SDL_JoystickSetVirtualButton(pad, 4, (byte)(padBack ? 1 : 0));
            PushKeys(keys, 0x300);
            game.Run();
            PushKeys(keys, 0x301);
            return game;
        }

        protected override void Update(GameTime gameTime)
        {
            if (Updates == 0)
                StartXs = Scenery().Select(o => o.X).ToArray();
            base.Update(gameTime);
            Updates++;
            AfterUpdate?.Invoke(this);
            if (Updates == frames)
                Exit();
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            AfterDraw?.Invoke(this);
        }

        static T Field<T>(Type type, string name, object owner)
        {
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public GameObject Player
        {
            get { return Field<GameObject>(typeof(Game1), "player", this); }
        }

        /// <summary>
        /// The background's "trees" or "clouds".
        /// </summary>
        public List<GameObject> Background(string name)
        {
            return Field<List<GameObject>>(typeof(ScreenBackground), name, Field<object>(typeof(Game1), "screenBackground", this));
        }

        public List<GameObject> Scenery()
        {
            return Background("trees").Concat(Background("clouds")).ToList();
        }

        static void PushKeys(int[] keys, int type)
        {
            foreach (int key in keys)
            {
                byte[] e = new byte[56];
                BitConverter.GetBytes(type).CopyTo(e, 0);
                e[12] = (byte)(type == 0x300 ? 1 : 0);
                BitConverter.GetBytes(key).CopyTo(e, 20);
                SDL_PushEvent(e);
            }
        }

        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_PushEvent(byte[] e);
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    }
}
