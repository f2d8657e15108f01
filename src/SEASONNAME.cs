// 季節 (保存値は0から3)
public enum SEASONNAME
{
	SPRING,
	SUMMER,
	FALL,
	WINTER,
	NON
}
