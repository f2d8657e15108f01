// 畑の状態
public enum PLANTSTATE
{
	NON,
	PLANT,
	WATER,
	SPROUT,
	HARVEST
}
