/*
 * Shows at most one tooltip message per object when something enters its trigger, chosen by the
 * training number and TooltipId, then logs the id after one second.
 */
using UnityEngine;
using System.Collections;

public class PrologueTooltipTriggerScript : MonoBehaviour
{
	public int TooltipId = 0;
    private bool HasActivated = false;

    #region Standard Methods

    void OnTriggerEnter()
    {
        // A TooltipId of 0 disables the trigger. HasActivated is set before the coroutine's first
        // yield, so later entries never start another run.
        if (!HasActivated && TooltipId != 0)
        {
            StartCoroutine("ActivateTooltip");
        }
    }

    #endregion

    #region Private Methods

    private IEnumerator ActivateTooltip()
    {
        HasActivated = true;

        // Only the pairs 1/2, 2/5 and 3/8 show a message. Any other pair still uses up the single
        // activation and only logs.
        if (xmStartTabPanel.trainingNum == 1)
        {
            if (TooltipId == 2)
            {
                xmGameMessage.instance.StartCoroutine("OutMessage", "");
            }
        }
        else if (xmStartTabPanel.trainingNum == 2)
        {
            if (TooltipId == 5)
            {
                xmGameMessage.instance.StartCoroutine("OutMessage", "�������Ь���ҵ���ʯ��");
            }
        }
        else if (xmStartTabPanel.trainingNum == 3)
        {
            if (TooltipId == 8)
            {
                xmGameMessage.instance.StartCoroutine("OutMessage", "�Թ����б����ɿ�����");
            }
        }

        yield return new WaitForSeconds(1.0f);

        Debug.Log("touched:" + TooltipId);
    }

    #endregion
}
