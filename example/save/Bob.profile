<?xml version="1.0" encoding="utf-8"?>
<Profile name="Bob" lastLevel="">
  <Options fullScreen="true" gameType="-1" />
  <GameState />
</Profile>