using UnityEngine;
using System.Collections;

/// <summary>
/// Chooses the interface language once from the device language and fills shared string tables that
/// other scripts read by fixed index.
/// </summary>
public class LanguageManager : MonoBehaviour {

	/// <summary>
	/// 1 means Russian, 0 means English. Only these two values get strings. Any other value leaves
	/// every table entry null.
	/// </summary>
	public static int language;

	/// <summary>
	/// Every slot is null until ChooseLanguage runs. Code that reads these tables during its first
	/// second can get null.
	/// </summary>
	public static string[] menuText;
	public static string[] uiText;
	public static string[] onlineText;
	public static string[] dailyQuestText;
	public static string[] minigamesText;

	/// <summary>
	/// Runs once per instance. A second LanguageManager in a later scene would replace all five
	/// arrays with new null-filled ones, then refill them a second later.
	/// </summary>
	void Start () {
		// Keeps this object alive across scene loads, so the tables stay in place when scenes
		// change.
		DontDestroyOnLoad (this);
		// The capacities must stay above the highest index written below: menu uses 0 to 59, UI
		// uses 0 to 92, online uses 0 to 24, quests use 0 to 5 and minigames use 0 to 16. Writing
		// past a capacity throws IndexOutOfRangeException.
		menuText = new string[64];
		uiText = new string[128];
		onlineText = new string[64];
		dailyQuestText = new string[64];
		minigamesText = new string[64];
		// Russian, Ukrainian and Belarusian devices all get the Russian texts. Every other system
		// language, including Unknown, falls back to English.
		if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) { // if language is Russian, Ukrainian or Belarusian
			language = 1; 
		} else {
			language = 0; 
		}
		// Starting by name means a renamed method fails only at run time. The 1f is passed as
		// waitTime, so filling starts about one second after Start.
		StartCoroutine ("ChooseLanguage", 1f);
	}

	/// <summary>
	/// Both branches must write the same set of indices, because callers pick strings by number. A
	/// slot filled in only one language stays null in the other.
	/// </summary>
	IEnumerator ChooseLanguage (float waitTime) {
				
		// WaitForSeconds counts scaled time, so a time scale of zero holds off filling until time
		// runs again.
		yield return new WaitForSeconds (waitTime);
		
		if (language == 1) { // RUS
			// MENU
			menuText [0] = "Завести нового питомца"; // Acquire new pet
			menuText [1] = "Мальчик"; // MALE
			menuText [2] = "Девочка"; // FEMALE
			menuText [3] = "Котенок"; // Kitten
			menuText [4] = ""; // Cat
			menuText [5] = "Щенок"; // Puppy
			menuText [6] = ""; // Dog
			// A trailing space, as in this label, lets the caller append a number straight after
			// it. The space has to stay in every translation.
			menuText [7] = "Уровень: "; // Level:
			menuText [8] = "Возраст: "; // Age:
			menuText [9] = "Купить слот"; // Buy slot
			menuText [10] = "Цена:"; // Price:
			// A "\n" forces a line break inside a button label. Russian and English break at
			// different places because their word lengths differ.
			menuText [11] = "Играть в\nОдиночную игру"; // Play Singleplayer
			menuText [12] = "Играть\nОнЛайн"; // Play OnLine
			menuText [13] = "Настройки"; // Settings
			menuText [14] = "Выход"; // Quit Game
			menuText [15] = "Оставить\nОтзыв"; // Rate Game
			menuText [16] = "Удалить\nПитомца"; // Delete Pet
			menuText [17] = "КУПИТЬ\nГЕМЫ"; // BUY GEMS
			menuText [18] = "Посмотреть рекламу и\nПолучить бесплатные гемы"; // Watch ad and\nGET FREE GEMS
			menuText [19] = "Выберите пол вашего питомца"; // Choose your pet's gender
			menuText [20] = "♂ Мальчик"; // ♂ Male
			menuText [21] = "♀ Девочка"; // ♀ Female
			menuText [22] = "Выберите своего питомца"; // Choose your pet
			menuText [23] = "Дальше ->"; // Next ->
			menuText [24] = "Выберите окрас котенка"; // Choose kitten's color
			menuText [25] = "Выберите окрас щенка"; // Choose puppy's color
			menuText [26] = "Введите имя питомца..."; // Enter pet's name...
			menuText [27] = "Готово"; // Done
			menuText [28] = "Настройки графики"; // Graphics settings
			menuText [29] = "Средние"; // Medium
			menuText [30] = "Высокие"; // High
			menuText [31] = "Ультра"; // Ultra
			menuText [32] = "Настройки звука"; // Sound settings
			menuText [33] = "Отключить"; // Disable
			menuText [34] = "Включить"; // Enable
			menuText [35] = "Вы уверены, что хотите выйти?"; // Are you sure you want to quit?
			menuText [36] = "Вы уверены, что хотите удалить питомца?"; // Are you sure you want to delete your pet?
			menuText [37] = "Назад"; // Back
			menuText [38] = "Вы уверены, что хотите купить новый слот?"; // Are you sure you want to buy a new slot?
			menuText [39] = "Имя питомца не может быть пустым"; // Pet's name can't be empty
			menuText [40] = "Имя не может содержать нецензурые слова";// Pet's name can't contain offensive words
			menuText [41] = "Любая покупка так же отключает рекламу (кроме награждаемой)"; // Any purchase disables ads (except of rewarded ads)
			menuText [42] = "VIP: "; // VIP:
			menuText [43] = "Краткое руководство!\n\n1. Завести нового питомца\n2. Выбрать питомца\n3. Играть в одиночную или ОнЛайн игру"; // Short manual!\n\n1. Acquire new pet\n2. Select pet\n3. Play singleplayer or OnLine
			menuText [44] = "Вознаграждение за просмотр рекламного ролика зачислено на Ваш игровой счет:"; // You watched the video ad successfully and get the reward:
		    menuText [45] = "Если бы вы просмотрели рекламный ролик до конца, то получили бы в награду:"; // If you watch video ad, you would get the the reward:
			menuText [46] = "Пожалуйста, выберите своего питомца\nиз списка справа"; // Please select your pet\nfrom the list on the right side
			menuText [47] = "Версия "; // Version
			menuText [48] = "НАБОР НОВИЧКА"; // STARTER PACK
			menuText [49] = "+30 000 ГЕМОВ\n+12 УРОВЕНЬ VIP\nНЕТ РЕКЛАМЫ"; // +30 000 GEMS\n+12 VIP LEVEL\nNO ADS
			menuText [50] = "Доступно обновление!"; // An update is available!
			menuText [51] = "Хорошие новости! нажмите 'Обновить!', чтобы получить последнюю версию игры"; // Great news! Tap 'Update!' to get the latest version of the game
			menuText [52] = "Обновить!"; // Update!
			menuText [53] = "Не обновлять"; // Don't update
			menuText [54] = "Ошибка соединения"; // Connection error
			menuText [55] = "Не удалось подключиться к серверу, чтобы проверить наличие обновлений"; // Can't connect to the server to check if an update is available
			menuText [56] = "Выберите сервер"; // Select server
			menuText [57] = "Мирный\nСервер"; // Peaceful Server
			menuText [58] = "Боевой\nСервер"; // Battle Server
			menuText[59] = "Хорошие новости! Вышла новая версия игры, обновите как можно скорее!"; // Great news! New version is out! Update game as soon as possible
			// UI
			uiText [0] = "Уровень: "; // Level:
			uiText [1] = "Треб. Уровень: "; // Required Level:
			uiText [2] = "Ваш Уровень: "; // Your Level:
			uiText [3] = "Загрузка..."; // Loading...
			// Entries 4 and 32, and also 5 and 33, hold the same text. They are separate indices,
			// so each must be changed on its own.
			uiText [4] = "Недостаточно гемов для покупки"; // Not enough gems!
			uiText [5] = "Уровень питомца слишком мал"; // Pet's level is not high enough
			uiText [6] = "Запрещено использование специальных символов"; // Special character detected
			uiText [7] = "Новое\nЗадание"; // New\nQuest
			uiText [8] = "Получите\nНаграду"; // Take\nReward
			uiText [9] = "Приходите\nЗавтра"; // Come\nTomorrow
			uiText [10] = "Меню"; // Menu
			uiText [11] = "Купить опыт"; // Exp Store
		    uiText [12] = "Купить гемы"; // Buy gems
			uiText [13] = "Мини-игра 1"; //  Minigame 1
			uiText [14] = "Мини-игра 2"; //  Minigame 2
		    uiText [15] = "Мини-игра 3"; // Minigame 3
			uiText [16] = "Закрыть"; // Close
			uiText [17] = "Головные уборы"; // Headwear
			uiText [18] = "Очки"; // Glasses
			uiText [19] = "Крылья"; // Wings
			uiText [20] = "Шлейфы"; // Trails
		    uiText [21] = "Продолжить"; // Continue
		    uiText [22] = "ОнЛайн городок"; // OnLine Town
		    uiText [23] = "Модный магазин"; // Fashion shop
		    uiText [24] = "Мини-игры"; // Minigames
		    uiText [25] = "Выйти в главное меню"; // Quit to main menu
		    // Each experience offer shows twice the experience for its price. For example, 200 Exp
		    // for 100 and 10000 Exp for 5000. These strings are only labels, so editing a number
		    // changes nothing but the displayed text.
		    uiText [26] = "Купить\n200 Оп.\nЗа\n100"; // Buy\n200 Exp\nFor\n100
		    uiText [27] = "Купить\n600 Оп.\nЗа\n300"; // Buy\n600 Exp\nFor\n300
		    uiText [28] = "Купить\n1000 Оп.\nЗа\n500"; // Buy\n1000 Exp\nFor\n500
		    uiText [29] = "Купить\n2000 Оп.\nЗа\n1000"; // Buy\n2000 Exp\nFor\n1000
		    uiText [30] = "Купить\n6000 Оп.\nЗа\n3000"; // Buy\n6000 Exp\nFor\n3000
		    uiText [31] = "Купить\n10000 Оп.\nЗа\n5000"; // Buy\n10000 Exp\nFor\n5000
		    uiText [32] = "Недостаточно гемов для покупки"; // Not enough gems
		    uiText [33] = "Уровень питомца слишком мал"; // Pet's level is not high enough
		    uiText [34] = "Перейти в ОффЛайн"; // Go Offline
		    uiText [35] = "Вы уверены, что хотите перейти в ОффЛайн?"; // Are you sure you want to go OffLine?
		    // Gem pack labels in slots 36 to 41 run from smallest to largest, and the buttons that
		    // show them depend on that order.
		    uiText [36] = "5 000\nГемов"; // 5 000\nGems
		    uiText [37] = "13 000\nГемов"; // 13 000\nGems
		    uiText [38] = "27 000\nГемов"; // 27 000\nGems
		    uiText [39] = "56 000\nГемов"; // 56 000\nGems
		    uiText [40] = "144 000\nГемов"; // 144 000\nGems
		    uiText [41] = "300 000\nГемов"; // 300 000\nGems
		    uiText [42] = "Покупка совершена успешно"; // Purchase completed SUCCESSFULLY
		    uiText [43] = "Не удалось совершить покупку"; // Purchase completed UNSUCCESSFULLY
		    uiText [44] = "Гемы успешно зачислены"; // Gems added SUCCESSFULLY
		    uiText [45] = "Не удалось зачислить гемы"; // Gems added UNSUCCESSFULLY
		    uiText [46] = "Надеть"; // Equip
		    uiText [47] = "Набрано: "; // Collected:
		    uiText [48] = "За выполнение ежедневного задания вы получаете награду:"; // Your reward for completed daily quest
		    uiText [49] = "Мини-игра 4"; // Minigame 4
		    uiText [50] = "VIP Магазин"; // VIP Store
		    uiText [51] = "VIP\nГоловные уборы"; // VIP\nHats
		    uiText [52] = "VIP\nОчки"; // VIP\nGlasses
		    uiText [53] = "VIP\nКрылья"; // VIP\nWings
		    uiText [54] = "VIP\nШлейфы"; // VIP\nTrails
		    uiText [55] = "Треб. VIP уровень: "; // Required VIP Level:
		    uiText [56] = "Ваш VIP уровень: "; // Your VIP Level:
		    uiText [57] = "VIP уровень слишком мал\nКупите гемы, чтобы повысить"; // VIP level is not enough\nBuy gems to increase
		    uiText [58] = "Мини-игра 5"; // Minigame 5
		    uiText [59] = "Мой\nДомик"; // My\nHome
		    uiText [60] = "ВЫХОД"; //EXIT
		    uiText [61] = "СПАТЬ"; //SLEEP
		    uiText [62] = "ПРОСНУТЬСЯ"; //WAKE UP
		    uiText [63] = "ЕСТЬ"; //EAT
		    uiText [64] = "ПЕРЕСТАТЬ"; //STOP
		    uiText [65] = "СХОДИТЬ В ТУАЛЕТ"; //USE THE BATHROOM
		    uiText [66] = "Одежда"; //Clothes
		    uiText [67] = "Лечь"; //Lie Down
		    uiText [68] = "Сесть"; //Sit down
		    uiText [69] = "Встать"; //Stand up
		    uiText [70] = "Портал в\nОнЛайн Городок"; //Portal to\nOnLine Town
		    // The age notice is part of the confirmation text. If it is removed from one language,
		    // that language's prompt loses the notice.
		    uiText [71] = "Хотите перейти в ОнЛайн Городок?\nТолько для игроков 16 лет и старше"; // Do you want to go to OnLine Town?\nYour age must be over 16   
		    uiText [72] = "Приблизить"; // Zoom In
		    uiText [73] = "Отдалить"; // Zoom Out
		    uiText [74] = "Ходьба"; // Walk Mode
		    uiText [75] = "Бег"; // Run Mode
		    uiText [76] = "Мини-игра 6"; //  Minigame 6
		    uiText [77] = "Ошейники"; //  Collars
		    uiText [78] = "Поздравляем!\nВы смогли поймать Кибер Пса!"; // Congratulations!\nYou caught the Cyber Dog!
		    uiText [79] = "Носочки"; //  Socks
		    uiText [80] = "VIP\nОшейники"; // VIP Collars
		    uiText [81] = "VIP\nОдежда"; // VIP Clothes
		    uiText [82] = "VIP\nНосочки"; // VIP Socks
		    uiText [83] = "Парикмахер"; // Barber's Shop
		    uiText [84] = "Изменить\nИмя"; // Change Name
		    uiText [85] = "Услуги по смене имени"; // Change name service
		    uiText [86] = "Введите новое имя..."; // Enter new name...
		    uiText [87] = "Имя Вашего питомца было изменено"; // Your pet's name has been changed
		    uiText [88] = "Изменить\nОкрас"; // Change\nSkin
		    uiText [89] = "Окрас Вашего питомца был изменен"; // Your pet's skin has been changed
		    uiText [90] = "ВХОД"; // ENTRANCE
		    uiText [91] = "Вы уверены, что хотите войти в эту квартиру?"; // Are you sure you want to enter this apartment?
		    uiText [92] = "Вы уверены, что хотите выйти из квартиры?"; // Are you sure you want to leave apartment?
			// ONLINE
			onlineText [0] = "Подключение"; // Connecting
			onlineText [1] = "Подключено"; // Connected
			onlineText [2] = "Поиск игроков"; // Looking for player
			onlineText [3] = "Отмена"; // Cancel
			onlineText [4] = "Окей"; // Okay
			onlineText [5] = "Слишком много игроков ОнЛайн\nПопробуйте зайти позднее"; // Too much players OnLine\nPlease try again later
			onlineText [6] = "Подключиться не удалось\nПроверьте свое интернет соединение"; // Can't connect to the server\nPlease check your internet connection
			// The gender symbols are the same in both languages but still have to be set in each
			// branch, or they stay null.
			onlineText [7] = "♂"; // ♂
			onlineText [8] = "♀"; // ♀
			onlineText [9] = "Ур: "; // Lv:
			onlineText [10] = "Возр: "; // Age:
			onlineText [11] = "Введите текст..."; // Enter text...
			onlineText [12] = "Игроков: "; // Players:
			onlineText [13] = "приходит в игру"; // has joined the game
			onlineText [14] = "покидает игру"; // has left the game
			// The block characters and arrow are drawn as a vertical pointer under the word, one
			// per line.
			onlineText [15] = "ПАРК\n█\n█\n▼"; // PARK\n█\n█\n▼
			onlineText [16] = "Вы уверены, что хотите скатиться с горки?"; // Are you sure you want to slide?
			onlineText [17] = "Горка"; // Slide
			onlineText [18] = "Нажмите, чтобы\nвоскреснуть"; // Tap to rise\nfrom the dead
			onlineText [19] = "ОффЛайн\nГородок"; // OffLine\nTown
			onlineText [20] = "Вы уверены, что хотите перейти в ОффЛайн Городок?"; // Do you want to go to OffLine Town?
			onlineText [21] = "Команды"; // Commands
			onlineText [22] = "Эмоции"; // Emotions
			onlineText [23] = "ОЗ: "; // HP:
			onlineText [24] = "Фраги: "; // Frags:
			// QUEST
			dailyQuestText [0] = "Наберите 200 очков в мини игре 1, чтобы выполнить задание"; // Collect 200 scores in minigame 1 to complete quest
			dailyQuestText [1] = "Наберите 100 очков в мини игре 2, чтобы выполнить задание"; // Collect 100 scores in minigame 2 to complete quest
			dailyQuestText [2] = "Наберите 400 очков в мини игре 3, чтобы выполнить задание"; // Collect 400 scores in minigame 3 to complete quest
			dailyQuestText [3] = "Наберите 300 очков в мини игре 4, чтобы выполнить задание"; // Collect 300 scores in minigame 4 to complete quest
			dailyQuestText [4] = "Наберите 400 очков в мини игре 5, чтобы выполнить задание"; // Collect 400 scores in minigame 5 to complete quest
			dailyQuestText [5] = "Наберите 500 очков в мини игре 6, чтобы выполнить задание"; // Collect 500 scores in minigame 6 to complete quest
			// MINIGAMES
			minigamesText [0] = "При помощи джойстика управляйте своим питомцем и уклоняйтесь от летящих кубиков."; // Use joystick to control your pet and avoid red cubes
			minigamesText [1] = "Счет: "; // Score:
			minigamesText [2] = "Понятно"; // Okay
			minigamesText [3] = "Игра закончена. Вы получаете:"; // Game Over. Your reward is:
			minigamesText [4] = "Перезапуск"; // Restart
			minigamesText [5] = "Выход"; // Quit
			minigamesText [6] = "Пауза"; // Pause
			minigamesText [7] = "Продолжить"; // Continue
			minigamesText [8] = "Выйти из мини игры"; // Quit from minigame
			minigamesText [9] = "Вы уверены, что хотите выйти?"; // Are you sure you want to quit?
			minigamesText [10] = "Нажимайте кнопку прыжок, чтобы подпрыгнуть.\nПерепрыгивайте через стрелку, чтобы заработать очки"; // Press jump button to jump.\nJump over the arrow to get scores
			minigamesText [11] = "Нажимайте на левую или правую часть экрана, для управления поворотом питомца.\nОбходите препятствия и не выходите за пределы дороги"; // Tap and hold left or right part of the screen to control your pet.\nAvoid obstacles and don't leave the road
			minigamesText [12] = "Прыжок"; // Jump
			minigamesText [13] = "Нажимайте на экран, когда ползунок будет находиться в зеленой области"; // Tap on screen when slider will be in green area
			minigamesText [14] = "Нажмите на экран, чтобы прыгнуть.\nПерепгрыгивайте через препятствия и дойдите до финиша!"; // Tap on screen for jump.\nJump over the obstacles and finish the race!
			minigamesText [15] = "Время:"; // Time:
			minigamesText [16] = "Для получения очков, закатывайте мячи в кольцо в центре."; // To gain scores roll the balls into the circle in the center
		}
		else if (language == 0) { // ENG
			// MENU
			menuText [0] = "Acquire new pet"; // Acquire new pet
			menuText [1] = "MALE"; // MALE
			menuText [2] = "FEMALE"; // FEMALE
			menuText [3] = "Kitten"; // Kitten
			menuText [4] = ""; // Cat
			menuText [5] = "Puppy"; // Puppy
			menuText [6] = ""; // Dog
			menuText [7] = "Level: "; // Level:
			menuText [8] = "Age: "; // Age:
			menuText [9] = "Buy slot"; // Buy slot
			menuText [10] = "Price:"; // Price:
			menuText [11] = "Play\nSingleplayer"; // Play Singleplayer
			menuText [12] = "Play\nOnLine"; // Play OnLine
			menuText [13] = "Settings"; // Settings
			menuText [14] = "Quit\nGame"; // Quit Game
			menuText [15] = "Rate\nGame"; // Rate Game
			menuText [16] = "Delete\nPet"; // Delete Pet
			menuText [17] = "BUY\nGEMS"; // BUY GEMS
			menuText [18] = "Watch ad and\nGET FREE GEMS"; // Watch ad and\nGET FREE GEMS
			menuText [19] = "Choose your pet's gender"; // Choose your pet's gender
			menuText [20] = "♂ Male"; // ♂ Male
			menuText [21] = "♀ Female"; // ♀ Female
			menuText [22] = "Choose your pet"; // Choose your pet
			menuText [23] = "Next ->"; // Next ->
			menuText [24] = "Choose kitten's color"; // Choose kitten's color
			menuText [25] = "Choose puppy's color"; // Choose puppy's color
			menuText [26] = "Enter pet's name..."; // Enter pet's name...
			menuText [27] = "Done"; // Done
			menuText [28] = "Graphics settings"; // Graphics settings
			menuText [29] = "Medium"; // Medium
			menuText [30] = "High"; // High
			menuText [31] = "Ultra"; // Ultra
			menuText [32] = "Sound settings"; // Sound settings
			menuText [33] = "Disable"; // Disable
			menuText [34] = "Enable"; // Enable
			menuText [35] = "Are you sure you want to quit?"; // Are you sure you want to quit?
			menuText [36] = "Are you sure you want to delete your pet?"; // Are you sure you want to delete your pet?
			menuText [37] = "Back"; // Back
			menuText [38] = "Are you sure you want to buy a new slot?"; // Are you sure you want to buy a new slot?
			menuText [39] = "Pet's name can't be empty"; // Pet's name can't be empty
			menuText [40] = "Pet's name can't contain offensive words"; // Pet's name can't contain offensive words
			menuText [41] = "Any purchase disables ads (except of rewarded ads)"; // Any purchase disables ads (except of rewarded ads)
			menuText [42] = "VIP: "; // VIP:
			menuText [43] = "Short manual!\n\n1. Acquire new pet\n2. Select pet\n3. Play singleplayer or OnLine"; // Short manual!\n\n1. Acquire new pet\n2. Select pet\n3. Play singleplayer or OnLine
			menuText [44] = "You watched the video ad successfully and get the reward:"; // You watched the video ad successfully and get the reward:
		    menuText [45] = "If you watch video ad, you would get the the reward:"; // If you watch video ad, you would get the the reward:
			menuText [46] = "Please select your pet\nfrom the list on the right side"; // Please select your pet\nfrom the list on the right side
			menuText [47] = "Version "; // Version
			menuText [48] = "STARTER PACK"; // STARTER PACK
			menuText [49] = "+30 000 GEMS\n+12 VIP LEVEL\nNO ADS"; // +30 000 GEMS\n+12 VIP LEVEL\nNO ADS
			menuText [50] = "An update is available!"; // An update is available!
			menuText [51] = "Great news! Tap 'Update!' to get the latest version of the game"; // Great news! Tap 'Update!' to get the latest version of the game
			menuText [52] = "Update!"; // Update!
			menuText [53] = "Don't update"; // Don't update
			menuText [54] = "Connection error"; // Connection error
			menuText [55] = "Can't connect to the server to check if an update is available"; // Can't connect to the server to check if an update is available
			menuText [56] = "Select server"; // Select server
			menuText [57] = "Peaceful\nServer"; // Peaceful Server
			menuText [58] = "Battle\nServer"; // Battle Server
			menuText [59] = "Great news! New version is out! Update game as soon as possible"; // Great news! New version is out! Update game as soon as possible
			// UI
			uiText [0] = "Level: "; // Level:
			uiText [1] = "Required Level: "; // Required Level:
			uiText [2] = "Your Level: "; // Your Level:
			uiText [3] = "Loading..."; // Loading...
			uiText [4] = "Not enough gems"; // Not enough gems
			uiText [5] = "Pet's level is not high enough"; // Pet's level is not high enough
			uiText [6] = "Special character detected"; // Special character detected
			uiText [7] = "New\nQuest"; // New\nQuest
			uiText [8] = "Take\nReward"; // Take\nReward
			uiText [9] = "Come\nTomorrow"; // Come\nTomorrow
			uiText [10] = "Menu"; // Menu
			uiText [11] = "Exp Store"; // Exp Store
		    uiText [12] = "Buy gems"; // Buy gems
			uiText [13] = "Minigame 1"; // Minigame 1
			uiText [14] = "Minigame 2"; // Minigame 2
		    uiText [15] = "Minigame 3"; // Minigame 3
			uiText [16] = "Close"; // Close
			uiText [17] = "Headwear"; // Headwear
			uiText [18] = "Glasses"; // Glasses
			uiText [19] = "Wings"; // Wings
			uiText [20] = "Trails"; // Trails
			uiText [21] = "Continue"; // Continue
			uiText [22] = "OnLine Town"; // OnLine Town
			uiText [23] = "Fashion shop"; // Fashion shop
			uiText [24] = "Minigames"; // Minigames
			uiText [25] = "Quit to main menu"; // Quit to main menu
			uiText [26] = "Buy\n200 Exp\nFor\n100"; // Buy\n200 Exp\nFor\n100
			uiText [27] = "Buy\n600 Exp\nFor\n300"; // Buy\n600 Exp\nFor\n300
			uiText [28] = "Buy\n1000 Exp\nFor\n500"; // Buy\n1000 Exp\nFor\n500
			uiText [29] = "Buy\n2000 Exp\nFor\n1000"; // Buy\n2000 Exp\nFor\n1000
			uiText [30] = "Buy\n6000 Exp\nFor\n3000"; // Buy\n6000 Exp\nFor\n3000
			uiText [31] = "Buy\n10000 Exp\nFor\n5000"; // Buy\n10000 Exp\nFor\n5000
			uiText [32] = "Not enough gems"; // Not enough gems
			uiText [33] = "Pet's level is not high enough"; // Pet's level is not high enough
			uiText [34] = "Go Offline"; // Go Offline
			uiText [35] = "Are you sure you want to go OffLine?"; // Are you sure you want to go OffLine?
			uiText [36] = "5 000\nGems"; // 5 000\nGems
			uiText [37] = "13 000\nGems"; // 13 000\nGems
			uiText [38] = "27 000\nGems"; // 27 000\nGems
			uiText [39] = "56 000\nGems"; // 56 000\nGems
			uiText [40] = "144 000\nGems"; // 144 000\nGems
			uiText [41] = "300 000\nGems"; // 300 000\nGems
			uiText [42] = "Purchase completed SUCCESSFULLY"; // Purchase completed SUCCESSFULLY
			uiText [43] = "Purchase completed UNSUCCESSFULLY"; // Purchase completed UNSUCCESSFULLY
			uiText [44] = "Gems added SUCCESSFULLY"; // Gems added SUCCESSFULLY
			uiText [45] = "Gems added UNSUCCESSFULLY"; // Gems added UNSUCCESSFULLY
			uiText [46] = "Equip"; // Equip
			uiText [47] = "Collected: "; // Collected:
			uiText [48] = "Your reward for completed daily quest"; // Your reward for completed daily quest
			uiText [49] = "Minigame 4"; // Minigame 4
			uiText [50] = "VIP Store"; // VIP Store
		    uiText [51] = "VIP\nHats"; // VIP\nHats
		    uiText [52] = "VIP\nGlasses"; // VIP\nGlasses
		    uiText [53] = "VIP\nWings"; // VIP\nWings
		    uiText [54] = "VIP\nTrails"; // VIP\nTrails
		    uiText [55] = "Required VIP Level: "; // Required VIP Level:
		    uiText [56] = "Your VIP Level: "; // Your VIP Level:
		    uiText [57] = "VIP level is not enough\nBuy gems to increase"; // VIP level is not enough\nBuy gems to increase
		    uiText [58] = "Minigame 5"; // Minigame 5
		    uiText [59] = "My\nHome"; // My\nHome
		    uiText [60] = "EXIT"; //EXIT
		    uiText [61] = "SLEEP"; //SLEEP
		    uiText [62] = "WAKE UP"; //WAKE UP
		    uiText [63] = "EAT"; //EAT
		    uiText [64] = "STOP"; //STOP
		    uiText [65] = "USE THE BATHROOM"; //USE THE BATHROOM
		    uiText [66] = "Clothes"; //Clothes
		    uiText [67] = "Lie\nDown"; //Lie Down
		    uiText [68] = "Sit\nDown"; //Sit down
		    uiText [69] = "Stand\nUp"; //Stand up
		    uiText [70] = "Portal to\nOnLine Town"; //Portal to\nOnLine Town
		    uiText [71] = "Do you want to go to OnLine Town?\nYour age must be over 16"; // Do you want to go to OnLine Town?\nYour age must be over 16  
		    uiText [72] = "Zoom In"; // Zoom In
		    uiText [73] = "Zoom Out"; // Zoom Out
		    uiText [74] = "Walk\nMode"; // Walk Mode
		    uiText [75] = "Run\nMode"; // Run Mode
		    uiText [76] = "Minigame 6"; //  Minigame 6
		    uiText [77] = "Collars"; //  Collars
		    uiText [78] = "Congratulations!\nYou caught the Cyber Dog!"; // Congratulations!\nYou caught the Cyber Dog!
		    uiText [79] = "Socks"; //  Socks
		    uiText [80] = "VIP\nCollars"; // VIP Collars
		    uiText [81] = "VIP\nClothes"; // VIP Clothes
		    uiText [82] = "VIP\nSocks"; // VIP Socks
		    uiText [83] = "Barber\nShop"; // Barber's Shop
		    uiText [84] = "Change\nName"; // Change Name
		    uiText [85] = "Change name service"; // Change name service
		    uiText [86] = "Enter new name..."; // Enter new name...
		    uiText [87] = "Your pet's name has been changed"; // Your pet's name has been changed
		    uiText [88] = "Change\nSkin"; // Change\nSkin
		    uiText [89] = "Your pet's skin has been changed"; // Your pet's skin has been changed
		    uiText [90] = "ENTRANCE"; // ENTRANCE
		    uiText [91] = "Are you sure you want to enter this apartment?"; // Are you sure you want to enter this apartment?
		    uiText [92] = "Are you sure you want to leave apartment?"; // Are you sure you want to leave apartment?
			// ONLINE
			onlineText [0] = "Connecting"; // Connecting
			onlineText [1] = "Connected"; // Connected
			onlineText [2] = "Looking for player"; // Looking for player
			onlineText [3] = "Cancel"; // Cancel
			onlineText [4] = "Okay"; // Okay
			onlineText [5] = "Too much players OnLine\nPlease try again later"; // Too much players OnLine\nPlease try again later
			onlineText [6] = "Can't connect to the server\nPlease check your internet connection"; // Can't connect to the server\nPlease check your internet connection
			onlineText [7] = "♂"; // ♂
			onlineText [8] = "♀"; // ♀
			onlineText [9] = "Lv: "; // Lv:
			onlineText [10] = "Age: "; // Age:
			onlineText [11] = "Enter text..."; // Enter text...
			onlineText [12] = "Players: "; // Players:
			onlineText [13] = "has joined the game"; // has joined the game
			onlineText [14] = "has left the game"; // has left the game
			onlineText [15] = "PARK\n█\n█\n▼"; // PARK\n█\n█\n▼
			onlineText [16] = "Are you sure you want to slide?"; // Are you sure you want to slide?
			onlineText [17] = "Slide"; // Slide
			onlineText [18] = "Tap to rise\nfrom the dead"; // Tap to rise\nfrom the dead
			onlineText [19] = "OffLine\nTown"; // OffLine\nTown
			onlineText [20] = "Do you want to go to OffLine Town?"; // Do you want to go to OffLine Town?
			onlineText [21] = "Commands"; // Commands
			onlineText [22] = "Emotions"; // Emotions
			onlineText [23] = "HP: "; // HP:
			onlineText [24] = "Frags: "; // Frags:
			// QUEST
			dailyQuestText [0] = "Collect 200 scores in minigame 1 to complete quest"; // Collect 200 scores in minigame 1 to complete quest
			dailyQuestText [1] = "Collect 100 scores in minigame 2 to complete quest"; // Collect 100 scores in minigame 2 to complete quest
			dailyQuestText [2] = "Collect 400 scores in minigame 3 to complete quest"; // Collect 400 scores in minigame 3 to complete quest
			dailyQuestText [3] = "Collect 300 scores in minigame 4 to complete quest"; // Collect 300 scores in minigame 4 to complete quest
			dailyQuestText [4] = "Collect 400 scores in minigame 5 to complete quest"; // Collect 400 scores in minigame 5 to complete quest
			dailyQuestText [5] = "Collect 500 scores in minigame 6 to complete quest"; // Collect 500 scores in minigame 6 to complete quest
			// MINIGAMES
			minigamesText [0] = "Use joystick to control your pet and avoid red cubes"; // Use joystick to control your pet and avoid red cubes
			minigamesText [1] = "Score: "; // Score:
			minigamesText [2] = "Okay"; // Okay
			minigamesText [3] = "Game Over. Your reward is:"; // Game Over. Your reward is:
			minigamesText [4] = "Restart"; // Restart
			minigamesText [5] = "Quit"; // Quit
			minigamesText [6] = "Pause"; // Pause
			minigamesText [7] = "Continue"; // Continue
			minigamesText [8] = "Quit from minigame"; // Quit from minigame
			minigamesText [9] = "Are you sure you want to quit?"; // Are you sure you want to quit?
			minigamesText [10] = "Press jump button to jump.\nJump over the arrow to get scores"; // Press jump button to jump.\nJump over the arrow to get scores
			minigamesText [11] = "Tap and hold left or right part of the screen to control your pet.\nAvoid obstacles and don't leave the road"; // Tap and hold left or right part of the screen to control your pet.\nAvoid obstacles and don't leave the road
			minigamesText [12] = "Jump"; // Jump
			minigamesText [13] = "Tap on screen when slider will be in green area"; // Tap on screen when slider will be in green area
			minigamesText [14] = "Tap on screen for jump.\nJump over the obstacles and finish the race!"; // Tap on screen for jump.\nJump over the obstacles and finish the race!
			minigamesText [15] = "Time:"; // Time:
			minigamesText [16] = "To gain scores roll the balls into the circle in the center"; // To gain scores roll the balls into the circle in the center
		}
	}
	 
}
