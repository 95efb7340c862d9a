/*
 * Gates user actions during the tutorial against a scripted queue; while it runs, system actions
 * and an exhausted script always pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialMiddleware : IMiddleware
{

    private Queue<IAction> _scheme = new Queue<IAction>(); 

    public bool Handle(IAction action)
    {
        if (TutorialService.IsTutorialCompleted) return true;
        if (action is NavigationActions.ReadyGame)
        {
            _scheme = new Queue<IAction>(TutorialDataSource.GetData());
            // The script's first entry is dropped on load, so matching starts from the second; the
            // script needs at least one entry.
            _scheme.Dequeue();
        }
        else
        {
            if (_scheme.Count == 0 || action.IsSystem()) return true;
            Debug.LogFormat("{0} expected {1}",action, _scheme.Peek());
            var pass = action.Equals(_scheme.Peek());
            if (pass)
            {
                // A match passes only when the step read before NextTutorial is above zero.
                pass = TutorialService.TutorialStep > 0;
                _scheme.Dequeue();
                TutorialService.NextTutorial();
                
            }
            return pass;

        }
        return true;
    }
}
