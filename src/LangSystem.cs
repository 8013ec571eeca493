using UnityEngine;

/// <summary>
/// Texts of the computer's turn and the situation report, by language index 0 to 12.
/// </summary>
public class LangSystem : MonoBehaviour {

	// 0 English, 1 Simplified Chinese, 2 Traditional Chinese, 3 French, 4 Spanish, 5 Portuguese,
	// 6 Russian, 7 Arabic, 8 German, 9 Japanese, 10 Turkish, 11 Korean, 12 Italian
	public string[] AIOperation = { "plans its moves", "部署行动中", "部署行動中", "planifie ses actions", "planifica sus acciones", "planeja suas ações", "планирует действия", "يخطط لتحركاته", "plant seine Züge", "が行動中", "hamlelerini planlıyor", "행동 계획 중", "pianifica le sue mosse" };
	public string[] Attack = { "attacks", "进攻", "進攻", "attaque", "ataca", "ataca", "атакует", "يهاجم", "attackiert", "が攻撃", "saldırıyor", "공격", "attacca" };
	public string[] City = { "city", "城", "城", "ville", "ciudad", "cidade", "город", "مدينة", "Stadt", "市", "şehri", "시", "città" };
	public string[] TakeOver = { "captured", "已占领", "已佔領", "prise", "tomada", "tomada", "захвачен", "تم الاستيلاء عليها", "erobert", "占領", "ele geçirildi", "점령", "conquistata" };
}
