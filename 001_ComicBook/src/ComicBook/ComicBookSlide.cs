/*
 * Plays a slide's actions in sequence. Init prepares each action. StartActions validates them,
 * then processes the action at CurrentActionIndex, advancing either at once or through that
 * action's ActionComplete event. SlideComplete is raised once the index passes the last action.
 * DoSkipAction lets the current skip group be cut short.
 */
using ComicBook.Actions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ComicBook {
	[ExecuteInEditMode]
	public class ComicBookSlide : MonoBehaviour{

		public List<ComicBookAction> actions = new List<ComicBookAction>();
		public GameObject actionsHolder;
        public int CurrentActionIndex = 0;

		public event UnityAction<ComicBookSlide> SlideComplete;


		public void Init() {
			foreach (ComicBookAction act in actions) {
				act.Init();
			}
		}

		public void StartActions() {
            

            // Each failure is logged before returning, so a single run reports all problems.
            bool passedSanity = true;

            foreach (ComicBookAction act in actions) {
                if (act.SanityCheck() != ComicBookAction.SANE) {
                    Debug.LogError(act.gameObject.name + " Failed sanity check because: " + act.SanityCheck());
                    passedSanity = false;

                }
            }

            // Skip groups must not decrease along the list, and -1 is allowed anywhere: groups
            // 0,0,-1,1 pass, but 1 followed by 0 fails because 0 < 1.
            int skipGroupGetter = int.MinValue;
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].SkipGroup >= skipGroupGetter)
                {
                    skipGroupGetter = actions[i].SkipGroup;
                } else if (actions[i].SkipGroup != -1) {
                    Debug.LogError("Failed sanity check. Skip Group must be incremental, "+actions[i].name+ " has SkipGroupd "+
                        actions[i].SkipGroup+" while action before it had "+ skipGroupGetter);
                    passedSanity = false;
                    
                }
            }

            if (!passedSanity) return;
			ProccessCurrentAction();
		}

		private void ProccessCurrentAction() {
			Debug.Log("Starting action:" + actions[CurrentActionIndex].name);

			// The returned duration is ignored; progress depends only on
			// WaitToFinishBeforeNextAction.
			actions[CurrentActionIndex].DoAction();
			

			if (actions[CurrentActionIndex].WaitToFinishBeforeNextAction) {
				// The handler is added each time the action starts, and DoSkipAction removes it
				// when force-finishing.
				actions[CurrentActionIndex].ActionComplete += MoveToNextAction;
				
			}
			else {
				// A non-waiting action advances at once, so the next action starts within this
				// same call while this one keeps running.
				MoveToNextAction(actions[CurrentActionIndex]);
			}
		}

        /// <summary>
        /// Force-finishes every action in the current action's skip group. It stops at the first
        /// QuestionAction it meets, and goes on to it when it comes after the skipped actions.
        /// </summary>
        public void DoSkipAction() {
            int tagToSkip = actions[CurrentActionIndex].SkipGroup;

            if (tagToSkip == -1) {
                Debug.Log("Current action has skipGroup -1, will not skip anything");
                return;
            }

            Debug.Log("Calling skip for SkipGroup: " + tagToSkip);
            for (int i = 0; i < actions.Count; i++) {
                ComicBookAction cba = actions[i];
                if (cba.SkipGroup == tagToSkip) {
                    Debug.Log("Calling skip for: "+gameObject.name+" - "+cba.name);
                        if (!(cba is QuestionAction))
                        {
                            cba.ActionComplete -= MoveToNextAction;
                            cba.ForceFinish();
                            // CurrentActionIndex follows each skipped action's Index, ending on
                            // the last one in the group before the final advance.
                            CurrentActionIndex = cba.Index;
                        }
                        else
                        {
                            Debug.Log("Gound QuestionAction that cannot be skipped, stoping!");
                            // If the question is the current action, nothing advances and it keeps
                            // waiting for its answer.
                            if (cba.Index > CurrentActionIndex) MoveToNextAction(null);
                            return;
                        }
                    
                    
                }               
            }
            MoveToNextAction(null);

        }

		private void MoveToNextAction(ComicBookAction action) {
			// Used both as an ActionComplete handler and in direct calls with null; the argument
			// is ignored.
			CurrentActionIndex++;
			if (CurrentActionIndex < actions.Count) {
				ProccessCurrentAction();
			}
			else {
				if (SlideComplete!= null) SlideComplete(this);
			}

		}



	}
}
