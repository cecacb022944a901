namespace Scripts.Common.Triggerables.Triggers { }
