namespace Scripts.Player.Health { }
