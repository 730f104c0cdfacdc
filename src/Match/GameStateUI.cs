/*
 * Fans each state callback out to a list of IGameStateUI handlers, so several UI pieces can be
 * driven as one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class GameStateUI : IGameStateUI
    {
        /// <summary>
        /// Add keeps null entries out; the same handler may be added twice and is then called
        /// twice.
        /// </summary>
        protected List<IGameStateUI> gsUIs = new List<IGameStateUI>();

        public GameStateUI()
        {
        }

        public void Add(IGameStateUI gsUI)
        {
            if (gsUI == null)
            {
                return;
            }

            gsUIs.Add(gsUI);
        }

        public void Clear()
        {
            gsUIs.Clear();
        }

        public void Del(IGameStateUI gsUI)
        {
            if (gsUI == null)
            {
                return;
            }

            // Removes only the first occurrence if a handler was added more than once.
            gsUIs.Remove(gsUI);
        }

        public bool isActive
        {
            // The composite always reports itself active, so a parent composite always forwards
            // calls to it.
            get { return true; }
        }

        /// <summary>
        /// Enter reaches every handler, active or not, while OnUpdate and OnExit skip handlers
        /// whose isActive is false.
        /// </summary>
        public void OnEnter(StateType type)
        {
            foreach (var gsUI in gsUIs)
            {
                if (gsUI != null)
                {
                    gsUI.OnEnter(type);
                }
            }
        }

        public void OnUpdate(StateType type)
        {
            foreach (var gsUI in gsUIs)
            {
                if (gsUI != null && gsUI.isActive == true)
                {
                    gsUI.OnUpdate(type);
                }
            }
        }

        public void OnExit(StateType type)
        {
            foreach (var gsUI in gsUIs)
            {
                if (gsUI != null && gsUI.isActive == true)
                {
                    gsUI.OnExit(type);
                }
            }
        }
    }
}
