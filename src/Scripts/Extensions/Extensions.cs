namespace Scripts.Extensions { }
