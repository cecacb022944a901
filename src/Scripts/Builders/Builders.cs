namespace Scripts.Builders { }
