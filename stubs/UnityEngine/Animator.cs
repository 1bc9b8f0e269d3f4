// Stand-in for the game engine (UnityEngine): plays an object's motions. Its states are named
// motions a view lists: "states": [{ "name": "idle", "length": 2, "frameRate": 30, "next": "" }];
// the first is the default state. Play and SetTrigger switch to a state by name; each frame it
// advances by Time.deltaTime * speed, and a state with a "next" moves on to that state when its
// length has played. Turning its object off and on starts it again from the default state.
// It is a MonoBehaviour here so that the frame loop calls its Update and OnEnable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : MonoBehaviour
    {
        /// <summary>One state as a view declares it.</summary>
        [Serializable]
        public class State
        {
            public string name = "";
            public float length = 1f;
            public float frameRate = 30f;
            /// <summary>The state to go to when this one has played; empty to stay.</summary>
            public string next = "";
        }

        [SerializeField] private List<State> states = new List<State>();
        [SerializeField] private float m_Speed = 1f;

        private State m_state;
        private float m_time;
        private readonly Dictionary<State, AnimationClip> m_clips = new Dictionary<State, AnimationClip>();

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        private State Current
        {
            get
            {
                if (m_state == null && states.Count > 0)
                {
                    m_state = states[0];
                }
                return m_state;
            }
        }

        private State Find(string stateName)
        {
            return states.Find(s => s.name == stateName);
        }

        private void Enter(State state, float time)
        {
            m_state = state;
            m_time = time;
        }

        /// <summary>Switches to the state of that name, at a fraction of its length.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            State state = Find(stateName);
            if (state == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            Enter(state, normalizedTime * state.length);
        }

        /// <summary>Starts the state the trigger leads to: the one of the same name, if any.</summary>
        public void SetTrigger(string name)
        {
            State state = Find(name);
            if (state != null)
            {
                Enter(state, 0f);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            State state = Current;
            if (state == null)
            {
                return default(AnimatorStateInfo);
            }
            return new AnimatorStateInfo(state.name, state.length);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            State state = Current;
            if (state == null)
            {
                return new AnimatorClipInfo[0];
            }
            if (!m_clips.TryGetValue(state, out AnimationClip clip))
            {
                clip = new AnimationClip { name = state.name, frameRate = state.frameRate };
                m_clips[state] = clip;
            }
            return new[] { new AnimatorClipInfo(clip) };
        }

        /// <summary>Plays on by that many seconds (times speed).</summary>
        public void Update(float deltaTime)
        {
            State state = Current;
            if (state == null)
            {
                return;
            }
            m_time += deltaTime * m_Speed;
            while (state.length > 0f && m_time >= state.length && !string.IsNullOrEmpty(state.next))
            {
                State next = Find(state.next);
                if (next == null)
                {
                    break;
                }
                m_time -= state.length;
                state = m_state = next;
            }
        }

        private void Update()
        {
            Update(Time.deltaTime);
        }

        private void OnEnable()
        {
            m_state = null;
            m_time = 0f;
        }

        internal override string ScreenText()
        {
            State state = Current;
            if (state == null)
            {
                return null;
            }
            return "clip " + state.name + (enabled ? "" : " (stopped)");
        }
    }
}
