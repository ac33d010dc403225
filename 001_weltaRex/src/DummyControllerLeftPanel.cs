/*
 * Left panel whose overrides all do nothing, leaving its UI untouched; its empty Start replaces
 * the base one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class DummyControllerLeftPanel : ControllerLeftPanel
    {
        private void Start()
        {

        }

        public override void Show()
        {

        }

        public override void Hide()
        {

        }

        public override void CompleteLoading()
        {

        }

        protected override void Refresh()
        {

        }
    }
}
