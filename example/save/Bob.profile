<?xml version="1.0" encoding="utf-8"?>
<Profile name="Bob" lastLevel="">
  <Options fullScreen="false" gameType="2" />
  <GameState />
</Profile>