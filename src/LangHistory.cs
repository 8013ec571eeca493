/*
 * Holds each history event text as a public string array, one array per event. Every array has
 * thirteen entries in the language order that LangSystem lists, so one language index picks a text
 * from any of them. The break marker in the texts is a backslash and an n as two characters, not a
 * newline, so a reader must replace it before the text is shown on two lines.
 */
using UnityEngine;

/// <summary>
/// History event texts by language index 0 to 12 (as in LangSystem); "\n" marks a line break.
/// </summary>
public class LangHistory : MonoBehaviour {

	/// <summary>
	/// Two lines: the first sets the scene and the second follows the marker. Index 0 gives the
	/// English text and index 12 the Italian. GOR turns a saved language above 12 into 0, which
	/// keeps an index taken from its iL inside these arrays.
	/// </summary>
	public string[] HS191401 = {
		"January 1914: Europe is at peace, but the great powers stand in two armed camps.\\nThe arms race goes on.",
		"1914年1月：欧洲仍处于和平，但列强已分成两大武装阵营。\\n军备竞赛仍在继续。",
		"1914年1月：歐洲仍處於和平，但列強已分成兩大武裝陣營。\\n軍備競賽仍在繼續。",
		"Janvier 1914 : l'Europe est en paix, mais les grandes puissances forment deux camps armés.\\nLa course aux armements continue.",
		"Enero de 1914: Europa está en paz, pero las grandes potencias forman dos bloques armados.\\nLa carrera armamentista continúa.",
		"Janeiro de 1914: a Europa está em paz, mas as grandes potências formam dois blocos armados.\\nA corrida armamentista continua.",
		"Январь 1914 года: в Европе мир, но великие державы разделены на два вооружённых лагеря.\\nГонка вооружений продолжается.",
		"يناير 1914: أوروبا في سلام، لكن القوى الكبرى منقسمة إلى معسكرين مسلحين.\\nسباق التسلح مستمر.",
		"Januar 1914: Europa ist im Frieden, doch die Großmächte stehen sich in zwei bewaffneten Lagern gegenüber.\\nDas Wettrüsten geht weiter.",
		"1914年1月：ヨーロッパは平和だが、列強は二つの武装陣営に分かれている。\\n軍拡競争は続いている。",
		"Ocak 1914: Avrupa barış içinde, ancak büyük güçler iki silahlı kampa ayrılmış durumda.\\nSilahlanma yarışı sürüyor.",
		"1914년 1월: 유럽은 평화롭지만 열강은 두 개의 무장 진영으로 나뉘어 있다.\\n군비 경쟁이 계속된다.",
		"Gennaio 1914: l'Europa è in pace, ma le grandi potenze sono divise in due campi armati.\\nLa corsa agli armamenti continua." };

	/// <summary>
	/// A single line with no marker, so splitting on the marker leaves it whole. Scene.Fill only
	/// fills public fields that are still null, so in the example host these initialized arrays
	/// reach the game as written.
	/// </summary>
	public string[] HS191403 = {
		"March 1914: Russia enlarges its army, and Germany fears encirclement.",
		"1914年3月：俄国扩充军队，德国担心遭到包围。",
		"1914年3月：俄國擴充軍隊，德國擔心遭到包圍。",
		"Mars 1914 : la Russie agrandit son armée, et l'Allemagne craint l'encerclement.",
		"Marzo de 1914: Rusia amplía su ejército y Alemania teme quedar cercada.",
		"Março de 1914: a Rússia amplia seu exército e a Alemanha teme ser cercada.",
		"Март 1914 года: Россия увеличивает армию, и Германия опасается окружения.",
		"مارس 1914: روسيا توسّع جيشها، وألمانيا تخشى التطويق.",
		"März 1914: Russland vergrößert sein Heer, und Deutschland fürchtet die Einkreisung.",
		"1914年3月：ロシアが陸軍を拡張し、ドイツは包囲を恐れる。",
		"Mart 1914: Rusya ordusunu büyütüyor, Almanya kuşatılmaktan korkuyor.",
		"1914년 3월: 러시아가 군대를 증강하고, 독일은 포위를 두려워한다.",
		"Marzo 1914: la Russia ingrandisce il suo esercito e la Germania teme l'accerchiamento." };

	/// <summary>
	/// Each entry is the full text for its language with that language's own punctuation, such as
	/// the full-width colon in entries 1, 2 and 9 and the space before the colon in entry 3.
	/// Indexing with 13 or more throws IndexOutOfRangeException, as every array here stops at index
	/// 12.
	/// </summary>
	public string[] HS191406 = {
		"June 1914: On 28 June, Archduke Franz Ferdinand, heir to Austria-Hungary, is assassinated in Sarajevo.\\nEurope slides toward war.",
		"1914年6月：6月28日，奥匈帝国皇储斐迪南大公在萨拉热窝遇刺。\\n欧洲滑向战争。",
		"1914年6月：6月28日，奧匈帝國皇儲斐迪南大公在塞拉耶佛遇刺。\\n歐洲滑向戰爭。",
		"Juin 1914 : le 28 juin, l'archiduc François-Ferdinand, héritier de l'Autriche-Hongrie, est assassiné à Sarajevo.\\nL'Europe glisse vers la guerre.",
		"Junio de 1914: el 28 de junio, el archiduque Francisco Fernando, heredero de Austria-Hungría, es asesinado en Sarajevo.\\nEuropa se desliza hacia la guerra.",
		"Junho de 1914: em 28 de junho, o arquiduque Francisco Fernando, herdeiro da Áustria-Hungria, é assassinado em Sarajevo.\\nA Europa caminha para a guerra.",
		"Июнь 1914 года: 28 июня в Сараеве убит эрцгерцог Франц Фердинанд, наследник Австро-Венгрии.\\nЕвропа скатывается к войне.",
		"يونيو 1914: في 28 يونيو يُغتال الأرشيدوق فرانز فرديناند، وريث النمسا-المجر، في سراييفو.\\nأوروبا تنزلق نحو الحرب.",
		"Juni 1914: Am 28. Juni wird Erzherzog Franz Ferdinand, der Thronfolger Österreich-Ungarns, in Sarajevo ermordet.\\nEuropa treibt auf den Krieg zu.",
		"1914年6月：6月28日、オーストリア＝ハンガリーの皇位継承者フランツ・フェルディナント大公がサラエボで暗殺される。\\nヨーロッパは戦争へと向かう。",
		"Haziran 1914: 28 Haziran'da Avusturya-Macaristan veliahdı Arşidük Franz Ferdinand Saraybosna'da suikaste kurban gidiyor.\\nAvrupa savaşa sürükleniyor.",
		"1914년 6월: 6월 28일, 오스트리아-헝가리의 황위 계승자 프란츠 페르디난트 대공이 사라예보에서 암살된다.\\n유럽은 전쟁으로 치닫는다.",
		"Giugno 1914: il 28 giugno l'arciduca Francesco Ferdinando, erede dell'Austria-Ungheria, viene assassinato a Sarajevo.\\nL'Europa scivola verso la guerra." };

	/// <summary>
	/// In every language the second line, after the marker, is one short closing sentence. The
	/// arrays are public and not readonly, so any script that holds LangHistory can change an
	/// entry, and every later reader sees the change.
	/// </summary>
	public string[] HS191408 = {
		"August 1914: War breaks out. Germany declares war on Russia and France and invades Belgium; Britain enters the war.\\nThe Great War has begun.",
		"1914年8月：战争爆发。德国向俄国和法国宣战并入侵比利时，英国随即参战。\\n第一次世界大战开始了。",
		"1914年8月：戰爭爆發。德國向俄國和法國宣戰並入侵比利時，英國隨即參戰。\\n第一次世界大戰開始了。",
		"Août 1914 : la guerre éclate. L'Allemagne déclare la guerre à la Russie et à la France et envahit la Belgique ; le Royaume-Uni entre en guerre.\\nLa Grande Guerre a commencé.",
		"Agosto de 1914: estalla la guerra. Alemania declara la guerra a Rusia y Francia e invade Bélgica; el Reino Unido entra en la guerra.\\nHa comenzado la Gran Guerra.",
		"Agosto de 1914: a guerra começa. A Alemanha declara guerra à Rússia e à França e invade a Bélgica; o Reino Unido entra na guerra.\\nComeçou a Grande Guerra.",
		"Август 1914 года: начинается война. Германия объявляет войну России и Франции и вторгается в Бельгию; Великобритания вступает в войну.\\nНачалась Великая война.",
		"أغسطس 1914: تندلع الحرب. ألمانيا تعلن الحرب على روسيا وفرنسا وتغزو بلجيكا، وبريطانيا تدخل الحرب.\\nبدأت الحرب العظمى.",
		"August 1914: Der Krieg bricht aus. Deutschland erklärt Russland und Frankreich den Krieg und marschiert in Belgien ein; Großbritannien tritt in den Krieg ein.\\nDer Große Krieg hat begonnen.",
		"1914年8月：戦争が勃発。ドイツはロシアとフランスに宣戦し、ベルギーに侵攻する。イギリスも参戦する。\\n第一次世界大戦が始まった。",
		"Ağustos 1914: Savaş patlak veriyor. Almanya Rusya'ya ve Fransa'ya savaş ilan edip Belçika'yı işgal ediyor; Britanya savaşa giriyor.\\nBüyük Savaş başladı.",
		"1914년 8월: 전쟁이 발발한다. 독일은 러시아와 프랑스에 선전포고하고 벨기에를 침공하며, 영국이 참전한다.\\n세계대전이 시작되었다.",
		"Agosto 1914: scoppia la guerra. La Germania dichiara guerra alla Russia e alla Francia e invade il Belgio; il Regno Unito entra in guerra.\\nÈ iniziata la Grande Guerra." };
}
