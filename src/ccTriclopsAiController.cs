/*
 * Each physics step, runs either an attacking or a defending behaviour for the ccTriclops on the
 * same object, following the mentality reported by the shared ccTriclopsAiHelper.
 */
using UnityEngine;

public class ccTriclopsAiController : MonoBehaviour
{
    public bool IsLogEnabled = true;
    public bool IsAttacking = true;
    public bool IsPracticeMode;

    private ccAiBehaviourBase _attackBehaviour;
    private ccAiBehaviourBase _defendBehaviour;

    private ccTriclops         _triclops;
    private ccTriclopsAiHelper _aiHelper;

    public void Awake()
    {   
        _triclops = GetComponent<ccTriclops>();
        _aiHelper = FindObjectOfType<ccTriclopsAiHelper>();

        // Keeps IsAttacking in step with mentality changes.
        _aiHelper.SwitchMentality += (mentality) =>
        {   
            IsAttacking = (_aiHelper.Mentality == ccAiMentality.Attacking);
            Debug.Log("TriclopsAiController: Mentality switched to: " + _aiHelper.Mentality);
        };

        _attackBehaviour = new ccAiBehaviourUltraAttack(_triclops, _aiHelper);
        _defendBehaviour = new ccAiBehaviourUltraDefend(_triclops, _aiHelper);

        _attackBehaviour.IsLogEnabled = IsLogEnabled;
        _defendBehaviour.IsLogEnabled = IsLogEnabled;
    }

    public void Start()
    {   IsAttacking = (_aiHelper.Mentality == ccAiMentality.Attacking);
    }
     
    public void FixedUpdate()
    {   
        // The AI stays idle in practice mode, outside live play and while dazed.
        if (IsPracticeMode ||
            ccMatchDirector.Instance.MatchState != ccMatchState.Live)
        {   return;
        }

        if (_triclops.IsDazed)
        {   return;
        }

        if (IsAttacking)
        {   _attackBehaviour.Update();
        }
        else
        {   _defendBehaviour.Update();
        }
    }
}
