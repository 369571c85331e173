/*
 * Singleton that keeps a stack of state components found among its children. Pushing freezes the
 * current top by default and initializes the new state; popping finishes the top state and
 * unfreezes the one below. Init collects the states and starts with LoadingState, which later
 * swaps itself for the serialized target state.
 */
using CommonEngine.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace CommonEngine
{
    public class StateManager : MonoBehaviourSingleton<StateManager>
	{
        [Tooltip("State to load after model is downloaded")]
        [SerializeField]
		private State stateToLoad;

        private State[] states;
        private Stack<State> stateStack;

        public void Init()
        {
            states = GetComponentsInChildren<State>();
            stateStack = new Stack<State>();

            PushState<LoadingState>(new LoadingStateParams(stateToLoad));
        }

        public void PushState<T>(StateInitParams initParams = null, bool freezeLowerState = true) where T : State
        {
            T state = GetState<T>();
            PushState(state, initParams, freezeLowerState);
        }

        public void PushState(State state, StateInitParams initParams = null, bool freezeLowerState = true)
        {           
            if (stateStack.Count > 0 && freezeLowerState)
            {
                stateStack.Peek().Freeze();
            }

            stateStack.Push(state);
            state.Init(initParams);
        }

        public void PopState()
        {
            State state = stateStack.Pop();
            state.Finish();

            if (stateStack.Count > 0)
            {
                stateStack.Peek().Unfreeze();
            }
        }

        public void PopStateUntil<T>()
        {
            // Stops at the first state of type T or when one state is left, so this method never
            // pops the bottom state.
            while(stateStack.Count > 1 && !(stateStack.Peek() is T))
            {
                PopState();
            }
        }

        /// <summary>
        /// Returns the first match in child order, so if two states share a type only the first is
        /// reachable here.
        /// </summary>
        public T GetState<T>() where T : State
        {
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i] is T)
                {
                    return (T)states[i];
                }
            }

            Debug.LogErrorFormat("Can't find state of type {0}. Check if it exists in MainScene.", typeof(T).Name);

            return null;
        }

        public State GetActiveState()
        {
            // Peek throws when the stack is empty.
            return stateStack.Peek();
        }
	}
}
