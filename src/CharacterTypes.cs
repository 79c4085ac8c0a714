//the picker's characters; Boy is free, the others are bought
public enum CharacterTypes
{
	Boy,
	Girl,
	Uncle,
	Cat,
	Robot
}
