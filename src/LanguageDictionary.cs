/*
 * Keeps one in-memory table of interface text for the whole game, keyed by English source phrases
 * and filled for a single language. SetLanguage fills the table. It registers the three supported
 * languages and replaces any other requested language with defaultLanguage. It then runs the
 * matching switch case to add that language's key/value pairs, and marks itself done so later
 * calls return at once. GetTranslation only reads the table: it returns the stored text for a key,
 * or the key itself when the table lacks it. Calls made before SetLanguage, or with a key the
 * chosen language omits, therefore show the key unchanged. All state sits in public static fields
 * shared by every caller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being static, the class has no instances, and its fields keep their values across scene loads
/// until the script domain reloads. Once a language is chosen, it stays in effect for all code that
/// calls GetTranslation.
/// </summary>
public static class LanguageDictionary
{
    /// <summary>
    /// Maps a key phrase to the display text for the current language. It starts as an empty
    /// dictionary, so lookups before SetLanguage simply echo their input. It uses the default
    /// string comparer, which is ordinal and case-sensitive: "YES" and "Yes", or "Level" and
    /// "Levels", are unrelated keys. Because the field is public, other code can read it directly
    /// or replace the instance; SetLanguage replaces it itself.
    /// </summary>
    public static Dictionary<string, string> stringList = new Dictionary<string, string>();
    /// <summary>
    /// One-shot guard for SetLanguage. It is false until a call has added every entry of its case
    /// and reached the final line, and it is never set back to false in this class. So after
    /// SetLanguage(SystemLanguage.English), a later SetLanguage(SystemLanguage.Spanish) returns
    /// immediately and the English table stays.
    /// </summary>
    public static bool isLanguageSet = false;
    /// <summary>
    /// The fallback language, read only where SetLanguage finds the requested language outside
    /// supportedLanguages. Changing it after the first completed call has no effect, because the
    /// guard stops any rebuild. If it were set to a language with no case in the switch, no entries
    /// would be added, and every lookup would return its key.
    /// </summary>
    public static SystemLanguage defaultLanguage = SystemLanguage.English;
    /// <summary>
    /// The languages SetLanguage accepts without substitution. The list is empty until the first
    /// call reaches the Add calls below, so reading it earlier shows no supported languages at all.
    /// </summary>
    public static List<SystemLanguage> supportedLanguages = new List<SystemLanguage>();

    /// <summary>
    /// Fills stringList for one language, at most once per run. The requested language is first
    /// checked against the supported list. An unsupported one is replaced by defaultLanguage. For
    /// example, SystemLanguage.French is not in the list, so the English case runs and the log
    /// reports English. Only the switch case for the resulting language adds entries, so the table
    /// holds one language at a time, never a mix.
    /// </summary>
    public static void SetLanguage(SystemLanguage language)
    {
        // Returning here keeps the first completed choice for the rest of the run. Without it, a
        // second call would clear the table and rebuild it for another language while other code
        // might still be displaying strings from the first.
        if (isLanguageSet)
            return;

		// Clear empties the dictionary instance currently held. Any code that kept its own
		// reference to that instance sees it empty from here on, rather than holding entries from
		// an earlier language.
		stringList.Clear ();

		// The three supported languages are added here, after the guard, rather than in the field
		// initializer. Their order has no effect, because the list is only queried with Contains.
		supportedLanguages.Add (SystemLanguage.English);
		supportedLanguages.Add (SystemLanguage.Portuguese);
		supportedLanguages.Add (SystemLanguage.Spanish);

		// Contains scans the short list for an exact enum match. Spanish passes, so the Spanish
		// case runs. SystemLanguage.Unknown or German fails and is swapped for defaultLanguage on
		// the next line.
		if (!supportedLanguages.Contains (language)) 
		{
			// Only the local parameter changes. From here on, both the switch and the log line use
			// the substituted language, so the log shows what was actually loaded, not what was
			// asked for.
			language = defaultLanguage;
		}

		// From this point stringList refers to a new, empty dictionary, and every Add below goes
		// into it. The instance emptied above is no longer the one this class reads.
		stringList = new Dictionary<string, string>();

		// Each case adds its pairs with Dictionary.Add, which throws ArgumentException if a key is
		// already present. Every key within one case must therefore be distinct. If a throw
		// happens, the table is left partly filled and isLanguageSet stays false. There is no
		// default case, so a language value matching no case leaves the table empty.
		switch (language) {
		// English and Unknown share this entry list. Unknown is not in supportedLanguages, so it
		// is replaced by defaultLanguage before the switch. The Unknown label is therefore reached
		// only when defaultLanguage itself holds Unknown.
		case SystemLanguage.English:
		case SystemLanguage.Unknown:
			// Most English values equal their keys, so for them a lookup gives the same text as
			// the fallback would. The entries where the value differs are the ones whose keys work
			// as identifiers rather than as the displayed words.
			stringList.Add ("Loading", "Loading");
			stringList.Add ("Restore purchases", "Restore purchases");
			// The key is a short phrase, but the English value is a longer sentence. Callers must
			// pass the key exactly as written here to get that sentence. Any other wording misses
			// and is shown unchanged.
			stringList.Add ("Are you leaving?", "Will you leave and let the bandits take control?");
			stringList.Add ("Yes, I give up!", "Yes, I give up!");
			stringList.Add ("No, never!", "No, never!");
			stringList.Add ("Can you please rate the game in the store?", "Can you please rate the game in the store?");
			stringList.Add("Golden guns", "Golden guns");
			stringList.Add("Multi tool", "Multi tool");
			stringList.Add("Native americans", "Native americans");
			stringList.Add("Gunslinger family", "Gunslinger family");
			stringList.Add ("Gun Shop", "Gun Shop");
			stringList.Add ("Bundles", "Bundles");
			stringList.Add ("Deals", "Deals");
			stringList.Add ("Character packs", "Character packs");
			stringList.Add ("Weapon packs", "Weapon packs");
			stringList.Add ("Buy", "Buy");
			stringList.Add ("Buy weapon", "Buy weapon");
			stringList.Add ("Buy upgrade", "Buy upgrade");
			stringList.Add ("Great deal!", "Great deal!");
			stringList.Add ("Try this!", "Try this!");
			stringList.Add ("Equip", "Equip");
			stringList.Add ("Unequip", "Unequip");
			stringList.Add ("Mount", "Mount");
			stringList.Add ("Unmount", "Unmount");
			stringList.Add ("Test!", "Test!");
			stringList.Add ("A brave hero!", "A brave hero!");
			stringList.Add ("The classic revolver!", "The classic revolver!");
			stringList.Add ("Short range, big damage!", "Short range, big damage!");
			stringList.Add ("Rude!", "Rude!");
			stringList.Add ("Random", "Random");
			stringList.Add ("Sheriff", "Sheriff");
			stringList.Add ("Machete", "Machete");
			stringList.Add ("Katie", "Katie");
			stringList.Add ("Butcher", "Butcher");
			stringList.Add ("Tomahawk", "Tomahawk");
			stringList.Add ("Gunslinger Jr", "Gunslinger Jr");
			stringList.Add ("Cowboy", "Cowboy");
			stringList.Add ("Cowgirl", "Cowgirl");
			stringList.Add ("Chief", "Chief");
			stringList.Add ("Gunslingirl", "Gunslingirl");
			stringList.Add("Blacksmith", "Blacksmith");
			stringList.Add("Miner", "Miner");
			stringList.Add("Rayen", "Rayen");
			// The key is "Vigilant", but the English display text is "Vigilante", and the
			// Portuguese case gives the same value. Code must look up the key without the final
			// "e".
			stringList.Add("Vigilant", "Vigilante");
			stringList.Add("Black Widow", "Black Widow");
			stringList.Add("Ranger", "Ranger");
			stringList.Add("Gunslinger", "Gunslinger");
			stringList.Add("Priest", "Priest");
			stringList.Add("Red Neck", "Red Neck");
			stringList.Add("Susan", "Susan");
			stringList.Add("Betty", "Betty");
			stringList.Add("Marshal", "Marshal");
			stringList.Add("Repentant", "Repentant");
			stringList.Add("Horseman", "Horseman");
			stringList.Add("Westy Witch", "Westy Witch");
			stringList.Add("Pumpkin", "Pumpkin");
			stringList.Add("Missing Joe", "Missing Joe");
			stringList.Add("Arthur", "Arthur");
			stringList.Add("Marcelo", "Marcelo");
			// "Wanted" here and "WANTED!" further down are separate keys. With the case-sensitive
			// comparer and the trailing "!", each needs its own entry in every language that
			// should translate it.
			stringList.Add ("Wanted", "Wanted");
			stringList.Add ("Upgrade", "Upgrade");
			stringList.Add ("Upgrades", "Upgrades");
			stringList.Add ("Models", "Models");
			stringList.Add ("Revolver", "Revolver");
			stringList.Add ("Shotgun", "Shotgun");
			stringList.Add ("Melee", "Melee");
			stringList.Add ("Butcher Knife", "Butcher Knife");
			stringList.Add ("Axe", "Axe");
			stringList.Add ("Pickaxe", "Pickaxe");
			stringList.Add ("Knife", "Knife");
			stringList.Add ("Hammer", "Hammer");
			stringList.Add ("Dual Guns", "Dual Guns");
			stringList.Add ("Sight", "Sight");
			stringList.Add ("Power Bullets", "Power Bullets");
			stringList.Add ("Horse", "Horse");
			stringList.Add ("You got money in the bank!", "You got money in the bank!");
			stringList.Add ("Tap to open Westy West", "Tap to open Westy West");
			stringList.Add ("You got money!", "You got money!");
			stringList.Add ("New weekly mission!", "New weekly mission!");
			stringList.Add ("You have a mission!", "You have a mission!");
			stringList.Add ("Downtown", "Downtown");
			stringList.Add ("Bank", "Bank");
			stringList.Add ("Page", "Page");
			stringList.Add ("Pick a hero!", "Pick a hero!");
			stringList.Add ("Outfit", "Outfit");
			stringList.Add ("TAP TO START", "TAP TO START");
			stringList.Add ("YES", "YES");
			stringList.Add ("NO", "NO");
			stringList.Add ("START", "START");
			stringList.Add ("SETTINGS", "SETTINGS");
			stringList.Add ("Credits", "Credits");
			stringList.Add ("Artist", "Artist");
			stringList.Add ("Programmer", "Programmer");
			stringList.Add ("(this song)", "(this song)");
			stringList.Add ("Created by:", "Created by:");
			stringList.Add ("BLOOD", "BLOOD");
			stringList.Add ("SHADOWS", "SHADOWS");
			stringList.Add ("ATTACK BUTTON", "ATTACK BUTTON");
			stringList.Add ("AUDIO", "AUDIO");
			// The key contains a newline escape, so only the exact two-line string finds this
			// entry. A caller passing "DISABLE AUDIO" with a space gets that text back
			// untranslated. The enable and disable labels are separate keys that follow the same
			// rule.
			stringList.Add ("DISABLE\nAUDIO", "DISABLE\nAUDIO");
			stringList.Add ("ENABLE\nAUDIO", "ENABLE\nAUDIO");
			stringList.Add ("NOTIFICATIONS", "NOTIFICATIONS");
			stringList.Add ("JOURNAL", "JOURNAL");
			stringList.Add("NEW QUESTS!!!", "NEW QUESTS!!!");
			stringList.Add ("Kill", "Kill");
			stringList.Add ("Destroy", "Destroy");
			stringList.Add ("Reach the next checkpoint", "Reach the next checkpoint");
			stringList.Add ("Die on a bear trap", "Die on a bear trap");
			stringList.Add ("Explode", "Explode");
			stringList.Add ("Clear", "Clear");
			stringList.Add ("Get kicked by a horse", "Get kicked by a horse");
			stringList.Add ("Dig", "Dig");
			stringList.Add ("Win", "Win");
			stringList.Add("Make", "Make");
			stringList.Add("Walk", "Walk");
			stringList.Add("cactus", "cactus");
			stringList.Add("boxes", "boxes");
			stringList.Add("barrels", "barrels");
			stringList.Add("scenarios", "scenarios");
			stringList.Add("gold nugget", "gold nugget");
			stringList.Add("gold nuggets", "gold nuggets");
			stringList.Add("dollars", "dollars");
			stringList.Add("steps forward", "steps forward");
			stringList.Add ("WATCH!", "WATCH!");
			stringList.Add ("REVIVE", "REVIVE");
			stringList.Add ("You're ready to go!", "You're ready to go!");
			// The key "Continue" maps to the English words "Get up", and Spanish and Portuguese
			// give "Si, vamos!" and "Sim, vamos!". The displayed text is set entirely by the
			// value, not by the key's meaning.
			stringList.Add ("Continue", "Get up");
			stringList.Add ("Watch a video to open the gold chest!", "Watch a video to open the gold chest!");
			stringList.Add ("Level", "Level");
			stringList.Add ("Station", "Station");
			stringList.Add ("GAME OVER", "GAME OVER");
			stringList.Add ("DUEL", "DUEL");
			stringList.Add ("THE COPS ARRIVED", "THE COPS ARRIVED");
			stringList.Add ("WANTED!", "WANTED!");
			// The key includes tab and newline characters in a fixed pattern. A caller must supply
			// the same tabs and newlines character for character, or the lookup misses. The
			// Spanish and Portuguese values lay out their lines with their own spacing.
			stringList.Add ("\tduel\n\t\ttime!", "\tduel\n\t\ttime!");
			stringList.Add ("The cops\n\t\t\tarrived!", "The cops\n\t\t\tarrived!");
			stringList.Add ("QUESTS", "QUESTS");
			stringList.Add ("GOLD", "GOLD");
			stringList.Add ("Levels", "Levels");
			stringList.Add ("Double money!", "Double money!");
			stringList.Add ("DIED ON", "DIED ON");
			stringList.Add ("Dead", "Dead");
			stringList.Add ("GAVE UP ON", "GAVE UP ON");
			stringList.Add ("BUT HAD BEEN TO", "BUT HAD BEEN TO");
			stringList.Add ("BEST", "BEST");
			stringList.Add ("BUT BROKE A RECORD!", "BUT BROKE A RECORD!");
			stringList.Add ("JUST ARRIVED AND GOT KILLED!", "JUST ARRIVED AND GOT KILLED!");
			stringList.Add ("JUST ARRIVED AND GAVE UP!", "JUST ARRIVED AND GAVE UP!");
			// Words such as "got", "killed" and "and" are separate entries and are translated one
			// at a time. The table stores no sentence structure, so the word order of a phrase
			// built from several fragments comes from the code that joins them.
			stringList.Add ("got", "got");
			stringList.Add ("killed", "killed");
			stringList.Add ("and", "and");
			stringList.Add ("as reward", "as reward");
			stringList.Add ("was", "was");
			// Paired keys such as "a hero" and "a heroine", or "a good man" and "a good woman",
			// keep the gendered form inside the value. The other languages can then give a
			// matching article and ending for each.
			stringList.Add ("a hero", "a hero");
			stringList.Add ("a heroine", "a heroine");
			stringList.Add ("a monster", "a monster");
			stringList.Add ("an incompetent", "an incompetent");
			stringList.Add ("a coward", "a coward");
			stringList.Add ("a good man", "a good man");
			stringList.Add ("a good woman", "a good woman");
			// The key "the" returns capitalized "The" in English. Its values in the other cases,
			// "El" and "O", are capitalized too.
			stringList.Add ("the", "The");
			// "the2" also gives "The" in English. Spanish gives "La" and Portuguese "A", against
			// "El" and "O" for "the", so the two keys carry a masculine or feminine article choice
			// that English does not show.
			stringList.Add ("the2", "The");
			// English keeps "a" and "an" apart. Spanish maps both to "un" and Portuguese to "um",
			// so the choice between the two keys affects only English output.
			stringList.Add ("a", "a");
			stringList.Add ("an", "an");
			stringList.Add ("bandit", "bandit");
			stringList.Add ("bandits", "bandits");
			stringList.Add ("no bandits", "no bandits");
			stringList.Add ("innocent", "innocent");
			stringList.Add ("innocents", "innocents");
			stringList.Add ("no innocents", "no innocents");
			stringList.Add("Damage", "Damage");
			stringList.Add("Range", "Range");
			stringList.Add("Fire Rate", "Fire Rate");
			stringList.Add("Lives", "Lives");
			stringList.Add("coins", "coins");
			stringList.Add("You got your first", "You got your first");
			stringList.Add("Revolver!", "Revolver!");
			stringList.Add("Hold to aim!", "Hold to aim!");
			// "Yeeha!" has an entry in the English and Portuguese cases but not in the Spanish
			// one. Under Spanish, GetTranslation("Yeeha!") finds nothing and returns "Yeeha!"
			// through the fallback.
			stringList.Add("Yeeha!", "Yeeha!");
			// The doubled apostrophes are two separate ' characters inside a regular C# string,
			// not an escape. The key contains them literally, together with a newline, and the
			// lookup must match all of it.
			stringList.Add ("Hard controls?\nTry the ''attack'' button at Pause menu", "Hard controls?\nTry the ''attack'' button at Pause menu");
			stringList.Add ("Swipe to move!", "Swipe to move!");
			stringList.Add ("Kill the bandit!", "Kill the bandit!");
			stringList.Add ("Tap to shoot!", "Tap to shoot!");
			stringList.Add ("TAP THE ''ATTACK''\nBUTTON", "TAP THE ''ATTACK''\nBUTTON");
			stringList.Add ("HOLD YOUR FINGER FOR A SECOND TO AIM", "HOLD YOUR FINGER FOR A SECOND TO AIM");
			stringList.Add ("Killing Innocents will bring the cops!", "Killing Innocents will bring the cops!");
			stringList.Add("Bandits wear black hat and jacket!", "Bandits wear black hat and jacket!");
			stringList.Add("Has been spending too much time in the wild", "Has been spending too much time in the wild");
			stringList.Add("This womanizer is stealing our wives", "This womanizer is stealing our wives");
			stringList.Add("Bodybuilding is making him a dangerous man", "Bodybuilding is making him a dangerous man");
			stringList.Add("This man encourages people to run to the woods", "This man encourages people to run to the woods");
			stringList.Add("Dropped his sister's birthday cake", "Dropped his sister's birthday cake");
			stringList.Add("He's trying to make hobo shoes a new fashion trend in the west", "He's trying to make hobo shoes a new fashion trend in the west");
			stringList.Add("Threw a whiskey glass at the piano player!", "Threw a whiskey glass at the piano player!");
			stringList.Add("This man is about to leave the country", "This man is about to leave the country");
			stringList.Add("We can't trust a man with this last name", "We can't trust a man with this last name");
			stringList.Add("Gang leader and bank robber", "Gang leader and bank robber");
			stringList.Add("Robbed a bank and a barber shop", "Robbed a bank and a barber shop");
			stringList.Add("Killed 5813498763572 innocent men", "Killed 5813498763572 innocent men");
			stringList.Add("Stole 5 horses and 3 cigarette packs", "Stole 5 horses and 3 cigarette packs");
			stringList.Add("Cheated on Cards", "Cheated on Cards");
			stringList.Add("Serial Chicken Killer", "Serial Chicken Killer");
			stringList.Add("Dresses offensive clothes", "Dresses offensive clothes");
			stringList.Add("Dug gold nuggets with bullets", "Dug gold nuggets with bullets");
			stringList.Add("Always get late to the church", "Always get late to the church");
			stringList.Add("Spat on the street", "Spat on the street");
			stringList.Add("Wakes up too early and annoys his neighbors", "Wakes up too early and annoys his neighbors");
			stringList.Add("This man is too good for this world", "This man is too good for this world");
			stringList.Add("Posts too much crap on the newsfeed", "Posts too much crap on the newsfeed");
			stringList.Add("Was randomly chosen to be killed", "Was randomly chosen to be killed");
			stringList.Add("Smells like horse shit", "Smells like horse shit");
			stringList.Add("Didn't pay the rent last month", "Didn't pay the rent last month");
			stringList.Add("He knows too much and is too talkative", "He knows too much and is too talkative");
			stringList.Add("Says people will get rewarded for shooting cactuses", "Says people will get rewarded for shooting cactuses");
			stringList.Add("Purposely stepped on a kitten", "Purposely stepped on a kitten");
			stringList.Add("Gives whiskey to horses", "Gives whiskey to horses");
			stringList.Add("Teaches bad words to native americans", "Teaches bad words to native americans");
			stringList.Add("We suspect he's an alien", "We suspect he's an alien");
			stringList.Add("He left the toilet lid up!", "He left the toilet lid up!");
			stringList.Add("Wants to waste money building a wall on our border", "Wants to waste money building a wall on our border");
			stringList.Add("No time for questions, just kill this man, fast!", "No time for questions, just kill this man, fast!");
			// This key ends in "the amazing", and its values end with the article "la" in Spanish
			// and "a" in Portuguese. These entries supply only the opening words; any name that
			// follows comes from elsewhere.
			stringList.Add("You won\nthe amazing", "You won\nthe amazing");
			stringList.Add("To dig gold nuggets!", "To dig gold nuggets!");
			stringList.Add("Do you like ''Westy West''?", "Do you like ''Westy West''?");
			stringList.Add("Rate it and help us improve the game!", "Rate it and help us improve the game!");
			stringList.Add("I have a secret, tap 5 stars!", "I have a secret, tap 5 stars!");
			stringList.Add ("What?", "What?");
			stringList.Add ("Ok, you're not!", "Ok, you're not!");
			stringList.Add ("Don't you like this awesome game?", "Don't you like this awesome game?");
			stringList.Add ("It's not fair!\n :(", "It's not fair!\n :(");
			stringList.Add ("Ok, we got it!", "Ok, we got it!");
			stringList.Add ("We deserve better than that!\n:(", "We deserve better than that!\n:(");
			stringList.Add ("Why?", "Why?");
			stringList.Add ("It's so unfair!\n :(", "It's so unfair!\n :(");
			stringList.Add ("Oh, come on!", "Oh, come on!");
			// The key says "One more star, please!", but the English value reads "One more,
			// please?". As elsewhere, the value, not the key, is what gets displayed.
			stringList.Add ("One more star, please!", "One more, please?");
			stringList.Add ("Ohhh, we love you too!", "Ohhh, we love you too!");
			stringList.Add ("You're the best player in the world!", "You're the best player in the world!");
			stringList.Add ("Seriously, we love you!", "Seriously, we love you!");
			stringList.Add ("You're awesome!", "You're awesome!");
			stringList.Add ("You have a good taste!", "You have a good taste!");
			stringList.Add ("You're our hero! We'll never forget that!", "You're our hero! We'll never forget that!");
			// Every non-empty case needs a break, because C# does not allow execution to fall from
			// one case into the next. Without it, the file would not compile.
			break;



		// The Spanish keys are largely the English keys, in a similar order. The set is not
		// identical: it adds one extra key and lacks "Yeeha!", so lookups of missing keys fall
		// back to the key text.
		case SystemLanguage.Spanish:
			stringList.Add ("Loading", "Cargando");
			stringList.Add ("Restore purchases", "Restaurar compras");
			// The values include characters outside ASCII, such as ¿, ñ and accented vowels. The
			// source file must be saved in an encoding that keeps them, or the strings change when
			// compiled.
			stringList.Add ("Are you leaving?", "¿Quieres abandonar el Oeste y darlonã a los bandidos?");
			stringList.Add ("Yes, I give up!", "Si, desisto!");
			stringList.Add ("No, never!", "No, jamás!");
			stringList.Add ("Can you please rate the game in the store?", "¿Podría por favor calificar el juego en la tienda?");
			stringList.Add("Golden guns", "Armas doradas");
			stringList.Add("Multi tool", "Multi utensilios");
			stringList.Add("Native americans", "Americanos nativos");
			stringList.Add("Gunslinger family", "Família pistolera");
			stringList.Add ("Gun Shop", "Tienda de Armas");
			stringList.Add ("Bundles", "Paquetes");
			stringList.Add ("Deals", "Descuentos");
			stringList.Add ("Character packs", "Paquetes de Personajes");
			stringList.Add ("Weapon packs", "Paqutes de armas");
			stringList.Add ("Buy", "Comprar");
			stringList.Add ("Buy weapon", "Comprar arma");
			stringList.Add ("Buy upgrade", "Comprar mejoramiento");
			stringList.Add ("Great deal!", "Gran oferta!");
			stringList.Add ("Try this!", "Prueba esto!");
			stringList.Add ("Equip", "Equipar");
			stringList.Add ("Unequip", "Abandonar");
			stringList.Add ("Mount", "Montar");
			stringList.Add ("Unmount", "Bajar");
			stringList.Add ("Test!", "Testar!");
			stringList.Add ("A brave hero!", "Muy valiente!");
			stringList.Add ("The classic revolver!", "El revólver clásico!");
			stringList.Add ("Short range, big damage!", "Corto alcance, gran daño!");
			stringList.Add ("Rude!", "Violento!");
			stringList.Add ("Random", "Aleatorio");
			stringList.Add ("Sheriff", "Sherif");
			stringList.Add ("Machete", "Machete");
			stringList.Add ("Katie", "Katie");
			stringList.Add ("Butcher", "Carnicero");
			stringList.Add ("Tomahawk", "Tomahawk");
			stringList.Add ("Gunslinger Jr", "Pistolero Jr.");
			stringList.Add ("Cowboy", "Vaquero");
			stringList.Add ("Cowgirl", "Vaquera");
			stringList.Add ("Chief", "Cacique");
			stringList.Add ("Gunslingirl", "Pistolera");
			stringList.Add("Blacksmith", "Herrero");
			stringList.Add("Miner", "Minero");
			stringList.Add("Rayen", "Rayen");
			stringList.Add("Vigilant", "Vigilant");
			stringList.Add("Black Widow", "Viuda Negra");
			stringList.Add("Ranger", "Ranger");
			stringList.Add("Gunslinger", "Pistolero");
			stringList.Add("Priest", "Padre");
			stringList.Add("Red Neck", "Red Neck");
			stringList.Add("Susan", "Susan");
			stringList.Add("Betty", "Betty");
			stringList.Add("Marshal", "Mariscal");
			stringList.Add("Repentant", "Arrepentido");
			stringList.Add("Horseman", "Équido");
			stringList.Add("Westy Witch", "Bruja del 72");
			stringList.Add("Pumpkin", "Calabaza");
			stringList.Add("Missing Joe", "Desaparecido");
			stringList.Add("Arthur", "Arthur");
			stringList.Add("Marcelo", "Marcelo");
			stringList.Add ("Wanted", "Se Busca");
			stringList.Add ("Upgrade", "Mejoramiento");
			stringList.Add ("Upgrades", "Mejoramientos");
			stringList.Add ("Models", "Modelos");
			stringList.Add ("Revolver", "Revólver");
			stringList.Add ("Shotgun", "Escopeta");
			stringList.Add ("Melee", "Arma Blanca");
			stringList.Add ("Butcher Knife", "Cuchillo de Carnicero");
			stringList.Add ("Axe", "Hacha");
			stringList.Add ("Pickaxe", "Piqueta");
			stringList.Add ("Knife", "Cuchillo");
			stringList.Add ("Hammer", "Martillo");
			stringList.Add ("Dual Guns", "Armas Duales");
			stringList.Add ("Sight", "Mira");
			stringList.Add ("Power Bullets", "Balas Fuertes");
			stringList.Add ("Horse", "Caballo");
			stringList.Add ("You got money in the bank!", "Recibiste diñero en el Banco!");
			stringList.Add ("Tap to open Westy West", "Toca para abrir Westy West");
			stringList.Add ("You got money!", "Ganaste plata!");
			stringList.Add ("New weekly mission!", "Nueva misión semanal!");
			stringList.Add ("You have a mission!", "Tienes una misión!");
			stringList.Add ("Downtown", "Centro");
			stringList.Add ("Bank", "Banco");
			stringList.Add ("Page", "Página");
			stringList.Add ("Pick a hero!", "Elija un heroe!");
			stringList.Add ("Outfit", "Ropa");
			stringList.Add ("TAP TO START", "TOCA PARA INICIAR");
			stringList.Add ("YES", "SI");
			stringList.Add ("NO", "NO");
			stringList.Add ("START", "INICIAR");
			stringList.Add ("SETTINGS", "AJUSTES");
			stringList.Add ("Credits", "Créditos");
			stringList.Add ("Artist", "Artista");
			stringList.Add ("Programmer", "Programador");
			stringList.Add ("(this song)", "(esta canción)");
			stringList.Add ("Created by:", "Creado por:");
			stringList.Add ("BLOOD", "SANGRE");
			stringList.Add ("SHADOWS", "SOMBRAS");
			stringList.Add ("ATTACK BUTTON", "BOTÓN DE ATAQUE");
			stringList.Add ("AUDIO", "AUDIO");
			stringList.Add ("DISABLE\nAUDIO", "DESACTIVAR\nAUDIO");
			stringList.Add ("ENABLE\nAUDIO", "ACTIVAR\nAUDIO");
			stringList.Add ("NOTIFICATIONS", "NOTIFICACIONES");
			stringList.Add ("JOURNAL", "DIARIO");
			stringList.Add("NEW QUESTS!!!", "MÁS MISIONES!!!");
			stringList.Add ("Kill", "Matar");
			stringList.Add ("Destroy", "Destruir");
			stringList.Add ("Reach the next checkpoint", "Llegar en la proxima estación");
			stringList.Add ("Die on a bear trap", "Morir en una trampa de oso");
			stringList.Add ("Explode", "Explotar");
			stringList.Add ("Clear", "Pasar");
			stringList.Add ("Get kicked by a horse", "Sea golpeado por un caballo");
			stringList.Add ("Dig", "Quebrar");
			stringList.Add ("Win", "Ganar");
			// This key is itself a Spanish word and maps to the same text. For this input the
			// lookup returns exactly what the fallback for an absent key would return.
			stringList.Add ("Ganar", "Ganar");
			stringList.Add("Make", "Consigue");
			stringList.Add("Walk", "Camine");
			stringList.Add("cactus", "cactus");
			stringList.Add("boxes", "cajas");
			stringList.Add("barrels", "barriles");
			stringList.Add("scenarios", "escenarios");
			stringList.Add("gold nugget", "pepita de oro");
			stringList.Add("gold nuggets", "pepitas de oro");
			stringList.Add("dollars", "dólares");
			stringList.Add("steps forward", "pasos adelante");
			stringList.Add ("WATCH!", "ASISTIR!");
			stringList.Add ("REVIVE", "REVIVIR");
			stringList.Add ("You're ready to go!", "Listo para continuar?");
			stringList.Add ("Continue", "Si, vamos!");
			stringList.Add ("Watch a video to open the gold chest!", "Mira un video para abrir el baúl de plata!");
			stringList.Add ("Level", "Nivel");
			stringList.Add ("Station", "Estación");
			stringList.Add ("GAME OVER", "FIN");
			stringList.Add ("DUEL", "DUELO");
			stringList.Add ("THE COPS ARRIVED", "LOS POLICÍAS LLEGARAN");
			stringList.Add ("WANTED!", "PROCURADO!");
			// The value begins with a space and uses a different tab layout from its key. Lines
			// displayed from the Spanish table can therefore be spaced differently from the
			// English output.
			stringList.Add ("\tduel\n\t\ttime!", " ¡Hora del\n\t\tduelo!");
			stringList.Add ("The cops\n\t\t\tarrived!", "Los policías\n\t\tllegaran!");
			stringList.Add ("QUESTS", "MISIONES");
			stringList.Add ("GOLD", "PLATA");
			stringList.Add ("Levels", "NIVELES");
			stringList.Add ("Double money!", "Doble plata!!!");
			stringList.Add ("DIED ON", "MUERTO EN");
			stringList.Add ("Dead", "Muerto");
			stringList.Add ("GAVE UP ON", "RENUNCIÓ EN");
			stringList.Add ("BUT HAD BEEN TO", "PERO HA ESTADO EN");
			stringList.Add ("BEST", "MEJOR");
			stringList.Add ("BUT BROKE A RECORD!", "PERO LOGRÓ UN RÉCORD!");
			stringList.Add ("JUST ARRIVED AND GOT KILLED!", "LLEGÓ Y MURIÓ!");
			stringList.Add ("JUST ARRIVED AND GAVE UP!", "LLEGÓ Y RENUNCIÓ!");
			stringList.Add ("got", "ganó");
			stringList.Add ("killed", "mató");
			stringList.Add ("and", "y");
			stringList.Add ("as reward", "como recompensa");
			stringList.Add ("was", "fue");
			stringList.Add ("a hero", "un héroe");
			stringList.Add ("a heroine", "una heroína");
			stringList.Add ("a monster", "un monstro");
			stringList.Add ("an incompetent", "un incompetente");
			stringList.Add ("a coward", "covarde");
			stringList.Add ("a good man", "un hombre bueno");
			stringList.Add ("a good woman", "una mujer buena");
			// In this case "the" and "the2" become "El" and "La". Which key a caller passes
			// decides the grammatical gender of the article shown.
			stringList.Add ("the", "El");
			stringList.Add ("the2", "La");
			stringList.Add ("a", "un");
			stringList.Add ("an", "un");
			stringList.Add ("bandit", "bandido");
			stringList.Add ("bandits", "bandidos");
			stringList.Add ("no bandits", "ningún bandido");
			stringList.Add ("innocent", "inocente");
			stringList.Add ("innocents", "inocentes");
			stringList.Add ("no innocents", "ningún inocente");
			stringList.Add ("Damage", "Daño");
			stringList.Add ("Range", "Alcance");
			stringList.Add("Fire Rate", "Cadencia");
			stringList.Add("Lives", "Vidas");
			stringList.Add("coins", "MONEDAS");
			stringList.Add("You got your first", "Ganaste su primer");
			stringList.Add("Revolver!", "Revólver!");
			stringList.Add("Hold to aim!", "Presionar para apuntar!");
			// The same newline-and-apostrophe key as in the English case appears here. Editing its
			// text in one case without the others would make that language miss the lookup and
			// show the key instead.
			stringList.Add("Hard controls?\nTry the ''attack'' button at Pause menu", "Control difícil?\nPrueba el botón de ''ataque'' en el menú Pausa");
			stringList.Add ("Swipe to move!", "Deslizar para mover!");
			stringList.Add ("Kill the bandit!", "Mata el bandido!");
			stringList.Add ("Tap to shoot!", "Toque para disparar");
			stringList.Add ("TAP THE ''ATTACK''\nBUTTON", "TOQUE EL BOTÓN\nDE ''ATTAQUE''");
			stringList.Add ("HOLD YOUR FINGER FOR A SECOND TO AIM", "MANTENGA PRESIONADO 1 SEGUNDO PARA APUNTAR");
			stringList.Add ("Killing Innocents will bring the cops!", "Matar inocentes traerá a la policía!");
			stringList.Add ("Bandits wear black hat and jacket!", "Bandidos tienen sombrero y chaqueta negros!");
			stringList.Add("Has been spending too much time in the wild", "Pasa mucho tiempo en los bosques");
			stringList.Add("This womanizer is stealing our wives", "Este mujeriego está robando a nuestras esposas");
			stringList.Add("Bodybuilding is making him a dangerous man", "El gimnasio lo está haciendo un hombre peligroso");
			stringList.Add("This man encourages people to run to the woods", "Este hombre anima la gente a correr a los bosques");
			stringList.Add("Dropped his sister's birthday cake", "Dejó caer el pastel de cumpleaños de su hermana");
			stringList.Add("He's trying to make hobo shoes a new fashion trend in the west", "Quiere hacer de los zapatos destruídos una tendencia de moda");
			stringList.Add("Threw a whiskey glass at the piano player!", "Lanzó un copo de whiskey en el pianista!");
			stringList.Add("This man is about to leave the country", "Este hombre quiere huír del país");
			stringList.Add("We can't trust a man with this last name", "No podemos confiar en un hombre con este apellido");
			stringList.Add("Gang leader and bank robber", "Líder de cuadrilla y ladrón de bancos");
			stringList.Add("Robbed a bank and a barber shop", "Robó un banco y una barbería");
			// Digits inside a key are plain text to the dictionary. They must appear identically
			// in the caller's string and in every case that translates this entry.
			stringList.Add("Killed 5813498763572 innocent men", "Mató 5813498763572 hombres inocentes");
			stringList.Add("Stole 5 horses and 3 cigarette packs", "Robó 5 caballos y 3 paquetes de cigarrillos");
			stringList.Add("Cheated on Cards", "Robó en el poker");
			stringList.Add("Serial Chicken Killer", "Asesino de pollos en serie");
			stringList.Add("Dresses offensive clothes", "Viste ropas ofensivas");
			stringList.Add("Dug gold nuggets with bullets", "Excavó pepitas de oro con balas");
			stringList.Add("Always get late to the church", "Siempre llega tarde a la iglesia");
			stringList.Add("Spat on the street", "Escupidó en la calle");
			stringList.Add("Wakes up too early and annoys his neighbors", "Se despierta demasiado temprano y molesta a sus vecinos");
			stringList.Add("This man is too good for this world", "Este hombre es demasiado bueno para este mundo");
			stringList.Add("Posts too much crap on the newsfeed", "Deja mensajes estúpidas en el newsfeed");
			stringList.Add("Was randomly chosen to be killed", "Fue elegido al azar para ser asesinado");
			stringList.Add("Smells like horse shit", "Huele a mierda de caballo");
			stringList.Add("Didn't pay the rent last month", "No pagó el alquiler el mes pasado");
			stringList.Add("He knows too much and is too talkative", "Sabe demasiado y habla demasiado");
			stringList.Add("Says people will get rewarded for shooting cactuses", "Dice que la gente será recompensada por disparar en los cactus");
			stringList.Add("Purposely stepped on a kitten", "Pisó sobre un gatito");
			stringList.Add("Gives whiskey to horses", "Dio whisky a los caballos");
			stringList.Add("Teaches bad words to native americans", "Enseña palabras malas a los nativos americanos");
			stringList.Add("We suspect he's an alien", "Sospechamos que es un extraterrestre");
			stringList.Add("He left the toilet lid up!", "No bajó la tapa del inodoro!");
			stringList.Add("Wants to waste money building a wall on our border", "Quiere gastar dinero construyendo una muralla en nuestra frontera");
			stringList.Add("No time for questions, just kill this man, fast!", "No hay tiempo para preguntas, matalo, rápido!");
			stringList.Add("You won\nthe amazing", "Ganaste\nla increíble");
			stringList.Add("To dig gold nuggets!", "Para quebrar pepitas de oro!");
			stringList.Add("Do you like ''Westy West''?", "Le gusta ''Westy West''?");
			stringList.Add("Rate it and help us improve the game!", "Califica y ayudanos a mejorarlo!");
			// The rating prompts that follow form a set of separate keys. Each language that
			// should translate a prompt needs that exact key, or the English key text appears in
			// its place.
			stringList.Add("I have a secret, tap 5 stars!", "Tengo un secreto, toque 5 estrellas!");
			stringList.Add ("What?", "¿Que?");
			stringList.Add ("Ok, you're not!", "Ok, no es!");
			stringList.Add ("Don't you like this awesome game?", "¿No le gusta el juego?");
			stringList.Add ("It's not fair!\n :(", "No es justo!\n :(");
			stringList.Add ("Ok, we got it!", "Ok, lo entendí!");
			stringList.Add ("We deserve better than that!\n:(", "Merecemos más que eso!\n:(");
			stringList.Add ("Why?", "¿Por qué?");
			stringList.Add ("It's so unfair!\n :(", "Es muy injusto!\n :(");
			stringList.Add ("Oh, come on!", "Oh, vamos!");
			stringList.Add ("One more star, please!", "Una estrella más, por favor!");
			stringList.Add ("Ohhh, we love you too!", "Ohhh, te amamos!");
			stringList.Add ("You're the best player in the world!", "Tu es el mejor jugador del mundo!");
			stringList.Add ("Seriously, we love you!", "En serio, te amamos!");
			stringList.Add ("You're awesome!", "Tu es increíble!");
			stringList.Add ("You have a good taste!", "Tienes un buen gusto!");
			stringList.Add ("You're our hero! We'll never forget that!", "Nunca olvidaremos eso!");

			// This break ends the Spanish entries. Control then moves to the log line after the
			// switch, just as it does after the other two cases.
			break;
		// The Portuguese keys match the English keys but are not always in the same order. The
		// order has no effect on lookups, because entries are found by key.
		case SystemLanguage.Portuguese:
			stringList.Add ("Loading", "Carregando");
			stringList.Add ("Restore purchases", "Restaurar compras");
			stringList.Add ("Are you leaving?", "Você vai deixar o Oeste na mão dos bandidos?");
			stringList.Add ("Yes, I give up!", "Sim, vou embora!");
			stringList.Add ("No, never!", "Não, jamais!");
			stringList.Add ("Can you please rate the game in the store?", "Você pode avaliar o jogo na loja, por favor?");
			stringList.Add("Golden guns", "Armas douradas");
			stringList.Add("Multi tool", "Multi ferramentas");
			stringList.Add("Native americans", "Americanos nativos");
			stringList.Add("Gunslinger family", "Família pistoleira");
			stringList.Add ("Gun Shop", "Loja de Armas");
			stringList.Add ("Bundles", "Pacotes");
			stringList.Add ("Deals", "Ofertas");
			stringList.Add ("Character packs", "Pacotes de Personagens");
			stringList.Add ("Weapon packs", "Pacotes de Armas");
			stringList.Add ("Buy", "Comprar");
			stringList.Add ("Buy weapon", "Comprar arma");
			stringList.Add ("Buy upgrade", "Comprar melhoria");
			stringList.Add ("Great deal!", "Super oferta!");
			stringList.Add ("Try this!", "Teste esse!");
			stringList.Add ("Equip", "Equipar");
			stringList.Add ("Unequip", "Largar");
			stringList.Add ("Mount", "Montar");
			stringList.Add ("Unmount", "Descer");
			stringList.Add ("Test!", "Testar!");
			stringList.Add ("A brave hero!", "Muito valente!");
			stringList.Add ("The classic revolver!", "O clássico calibre 38!");
			stringList.Add ("Short range, big damage!", "Curto alcance, grande dano!");
			stringList.Add ("Rude!", "Cruel!");
			stringList.Add ("Random", "Aleatório");
			stringList.Add ("Sheriff", "Xerife");
			stringList.Add ("Machete", "Machete");
			stringList.Add ("Katie", "Katie");
			stringList.Add ("Butcher", "Açougueiro");
			stringList.Add ("Tomahawk", "Tomahawk");
			stringList.Add ("Gunslinger Jr", "Pistoleiro Jr.");
			stringList.Add ("Cowboy", "Vaqueiro");
			stringList.Add ("Cowgirl", "Vaqueira");
			stringList.Add ("Chief", "Cacique");
			stringList.Add ("Gunslingirl", "Pistoleira");
			stringList.Add("Blacksmith", "Ferreiro");
			stringList.Add("Miner", "Mineiro");
			stringList.Add("Rayen", "Rayen");
			stringList.Add("Vigilant", "Vigilante");
			stringList.Add("Black Widow", "Viúva Negra");
			stringList.Add("Ranger", "Ranger");
			stringList.Add("Gunslinger", "Pistoleiro");
			stringList.Add("Priest", "Padre");
			stringList.Add("Red Neck", "Caipira");
			stringList.Add("Susan", "Susan");
			stringList.Add("Betty", "Betty");
			stringList.Add("Marshal", "Marechal");
			stringList.Add("Repentant", "Arrependido");
			stringList.Add("Horseman", "Cara-de-Cavalo");
			stringList.Add("Westy Witch", "Bruxa do 72");
			stringList.Add("Pumpkin", "Abóbora");
			stringList.Add("Missing Joe", "Desaparecido");
			stringList.Add("Arthur", "Arthur");
			stringList.Add("Marcelo", "Marcelo");
			stringList.Add ("Wanted", "Procurado");
			stringList.Add ("Upgrade", "Melhorias");
			stringList.Add ("Upgrades", "Melhoramentos");
			stringList.Add ("Models", "Modelos");
			stringList.Add ("Revolver", "Revólver");
			stringList.Add ("Shotgun", "Espingarda");
			stringList.Add ("Melee", "Arma Branca");
			stringList.Add ("Butcher Knife", "Faca de Açougueiro");
			stringList.Add ("Axe", "Machado");
			stringList.Add ("Pickaxe", "Picareta");
			stringList.Add ("Knife", "Faca");
			stringList.Add ("Hammer", "Martelo");
			stringList.Add ("Dual Guns", "Armas Duplas");
			stringList.Add ("Sight", "Mira");
			stringList.Add ("Power Bullets", "Bala Fortes");
			stringList.Add ("Horse", "Cavalo");
			stringList.Add ("You got money in the bank!", "Você recebeu dinheiro no banco!");
			stringList.Add ("Tap to open Westy West", "Toque para abrir Westy West!");
			stringList.Add ("You got money!", "Você ganhou dinheiro!");
			stringList.Add ("New weekly mission!", "Nova missão semanal!");
			stringList.Add ("You have a mission!", "Tens uma missão!");
			stringList.Add ("Downtown", "Centro");
			stringList.Add ("Bank", "Banco");
			stringList.Add ("Page", "Página");
			stringList.Add ("Pick a hero!", "Escolha um herói!");
			stringList.Add ("Outfit", "Roupa");
			stringList.Add ("TAP TO START", "TOQUE PARA INICIAR");
			stringList.Add ("YES", "SIM");
			// Values may include accented capitals and other non-ASCII letters. They pass through
			// GetTranslation unchanged, exactly as stored.
			stringList.Add ("NO", "NÂO");
			stringList.Add ("START", "INICIAR");
			stringList.Add ("SETTINGS", "AJUSTES");
			stringList.Add ("Credits", "Créditos");
			stringList.Add ("Artist", "Artista");
			stringList.Add ("Programmer", "Programador");
			stringList.Add ("(this song)", "(esta música)");
			stringList.Add ("Created by:", "Criado por:");
			stringList.Add ("BLOOD", "SANGUE");
			stringList.Add ("SHADOWS", "SOMBRAS");
			stringList.Add ("ATTACK BUTTON", "BOTÃO DE ATAQUE");
			stringList.Add ("AUDIO", "ÁUDIO");
			stringList.Add ("DISABLE\nAUDIO", "DESATIVAR\nÁUDIO");
			stringList.Add ("ENABLE\nAUDIO", "ATIVAR\nÁUDIO");
			stringList.Add ("NOTIFICATIONS", "NOTIFICAÇÕES");
			stringList.Add ("JOURNAL", "JORNAL");
			stringList.Add ("NEW QUESTS!!!", "MAIS MISSÕES!!!");
			stringList.Add ("Kill", "Mate");
			stringList.Add ("Destroy", "Destrua");
			stringList.Add ("Reach the next checkpoint", "Chegue na próxima estação");
			stringList.Add ("Die on a bear trap", "Morra numa armadilha");
			stringList.Add ("Explode", "Exploda");
			stringList.Add ("Clear", "Passe");
			stringList.Add ("Get kicked by a horse", "Tome um coice");
			stringList.Add ("Dig", "Quebre");
			stringList.Add ("Win", "Ganhe");
			stringList.Add("Make", "Consiga");
			stringList.Add("Walk", "Dê");
			stringList.Add("cactus", "cactos");
			stringList.Add("boxes", "caixas");
			stringList.Add("barrels", "barris");
			stringList.Add("scenarios", "fases");
			stringList.Add("gold nugget", "pepita de ouro");
			stringList.Add("gold nuggets", "pepitas de ouro");
			stringList.Add("dollars", "dólares");
			stringList.Add("steps forward", "passos à frente");
			stringList.Add ("WATCH!", "ASSISTIR!");
			stringList.Add ("REVIVE", "REVIVER");
			stringList.Add ("You're ready to go!", "Você está pronto?");
			stringList.Add ("Continue", "Sim, vamos!");
			stringList.Add ("Watch a video to open the gold chest!", "Assista um vídeo para abrir o baú de dinheiro!");
			stringList.Add ("Level", "Fase");
			stringList.Add ("Station", "Estação");
			stringList.Add ("GAME OVER", "MORTO!");
			stringList.Add ("DUEL", "DUELO");
			stringList.Add ("THE COPS ARRIVED", "OS TIRAS CHEGARAM");
			stringList.Add ("WANTED!", "PROCURADO!");
			stringList.Add ("\tduel\n\t\ttime!", " Hora do\n\t\tduelo!");
			stringList.Add ("The cops\n\t\t\tarrived!", "Os tiras\n\t\tchegaram!");
			stringList.Add ("QUESTS", "MISSÕES");
			stringList.Add ("GOLD", "DINHEIRO");
			stringList.Add ("Levels", "FASES");
			stringList.Add ("Double money!", "Dobrar dinheiro!");
			stringList.Add ("DIED ON", "FALECEU NA");
			stringList.Add ("Dead", "Morto");
			stringList.Add ("GAVE UP ON", "DESISTIU NA");
			stringList.Add ("BUT HAD BEEN TO", "MAS JÁ ESTEVE NA");
			stringList.Add ("BEST", "MELHOR");
			stringList.Add ("BUT BROKE A RECORD!", "MAS BATEU UM RECORDE!");
			stringList.Add ("JUST ARRIVED AND GOT KILLED!", "MAL CHEGOU E JÁ MORREU!");
			stringList.Add ("JUST ARRIVED AND GAVE UP!", "CHEGOU E JÁ DESISTIU!");
			stringList.Add ("got", "conseguiu");
			stringList.Add ("killed", "matou");
			stringList.Add ("and", "e");
			stringList.Add ("as reward", "como recompensa");
			stringList.Add ("was", "foi");
			stringList.Add ("a hero", "um herói");
			stringList.Add ("a heroine", "uma heroína");
			stringList.Add ("a monster", "um monstro");
			stringList.Add ("an incompetent", "um incompetente");
			stringList.Add ("a coward", "covarde");
			stringList.Add ("a good man", "um bom homem");
			stringList.Add ("a good woman", "uma boa mulher");
			// "the" gives "O" and "the2" gives "A" here, so the same masculine/feminine split as
			// in Spanish holds for Portuguese.
			stringList.Add ("the", "O");
			stringList.Add ("the2", "A");
			stringList.Add ("a", "um");
			stringList.Add ("an", "um");
			// The innocent and bandit keys are added in a different order than in the other two
			// cases. This does not change what any lookup returns.
			stringList.Add ("innocent", "inocente");
			stringList.Add ("innocents", "inocentes");
			stringList.Add ("no innocents", "nenhum inocente");
			stringList.Add ("bandit", "bandido");
			stringList.Add ("bandits", "bandidos");
			stringList.Add ("no bandits", "nenhum bandido");
			stringList.Add ("Damage", "Dano");
			stringList.Add ("Range", "Alcance");
			stringList.Add("Fire Rate", "Cadência");
			stringList.Add("Lives", "Vidas");
			stringList.Add("coins", "MOEDAS");
			stringList.Add("You got your first", "Você ganhou seu primeiro");
			stringList.Add("Revolver!", "Revólver!");
			// Portuguese includes a translation for "Yeeha!", so under this language that
			// exclamation shows the Portuguese word instead of falling back to the key.
			stringList.Add("Yeeha!", "Irra!");
			stringList.Add("Hold to aim!", "Segure para mirar");
			stringList.Add("Hard controls?\nTry the ''attack'' button at Pause menu", "Achou difícil?\nTeste o botão de ''ataque'' no menu de Pausa");
			stringList.Add ("Swipe to move!", "Arraste para andar");
			stringList.Add ("Kill the bandit!", "Mate o bandido!");
			stringList.Add ("Tap to shoot!", "Toque para atirar!");
			stringList.Add ("TAP THE ''ATTACK''\nBUTTON", "TOQUE O BOTÃO\nDE ''ATAQUE''");
			stringList.Add ("HOLD YOUR FINGER FOR A SECOND TO AIM", "MANTENHA O DEDO PRESSIONADO 1 SEGUNDO PARA MIRAR");
			stringList.Add ("Killing Innocents will bring the cops!", "Matar inocentes te tornará procurado pela polícia!");
			stringList.Add ("Bandits wear black hat and jacket!", "Bandidos vestem chapéu e jaqueta pretos!");
			stringList.Add("Has been spending too much time in the wild", "Passa muito tempo nas florestas");
			stringList.Add("This womanizer is stealing our wives", "Este cafajeste está roubando nossas mulheres");
			stringList.Add("Bodybuilding is making him a dangerous man", "A musculação o transformou num homem perigoso");
			stringList.Add("This man encourages people to run to the woods", "Este homem incentiva pessoas a fugirem para as florestas");
			stringList.Add("He's trying to make hobo shoes a new fashion trend in the west", "Quer transformar sapatos podres em tendência de moda");
			stringList.Add("Dropped his sister's birthday cake", "Derrubou o bolo de aniversário da irmã");
			stringList.Add("Threw a whiskey glass at the piano player!", "Jogou um copo de whiskey no pianista!");
			stringList.Add("This man is about to leave the country", "Este homem está tentando sair do país");
			stringList.Add("We can't trust a man with this last name", "Não podemos confiar numa pessoa com um sobrenome destes");
			stringList.Add("Gang leader and bank robber", "Líder de gangue e assaltante de bancos");
			stringList.Add("Robbed a bank and a barber shop", "Roubou um banco e uma barbearia");
			stringList.Add("Killed 5813498763572 innocent men", "Matou 5813498763572 homens inocentes");
			stringList.Add("Stole 5 horses and 3 cigarette packs", "Roubou 5 cavalos e 3 maços de cigarro");
			stringList.Add("Cheated on Cards", "Trapaceou no Poquer");
			stringList.Add("Serial Chicken Killer", "Assassino de galinhas em série");
			stringList.Add("Dresses offensive clothes", "Veste roupas muito ofensivas aos nossos valores");
			stringList.Add("Dug gold nuggets with bullets", "Garimpou pepitas de ouro à tiros");
			stringList.Add("Always get late to the church", "Sempre chega atrasado à Igreja");
			stringList.Add("Spat on the street", "Vive cuspindo nas ruas");
			stringList.Add("Wakes up too early and annoys his neighbors", "Acorda muito cedo e irrita os vizinhos");
			stringList.Add("This man is too good for this world", "Este homem é bom demais para este mundo cruel");
			stringList.Add("Posts too much crap on the newsfeed", "Publica muita porcaria no mural de notícias");
			stringList.Add("Was randomly chosen to be killed", "Foi escolhido aleatoriamente para morrer");
			stringList.Add("Smells like horse shit", "Cheira à merda de cavalo");
			stringList.Add("Didn't pay the rent last month", "Não pagou o aluguel do mês passado");
			stringList.Add("He knows too much and is too talkative", "Este homem sabe e fala demais");
			stringList.Add("Says people will get rewarded for shooting cactuses", "Recompensa pessoas por atirarem em cactos");
			stringList.Add("Purposely stepped on a kitten", "Tropeçou num gatinho propositalmente");
			stringList.Add("Gives whiskey to horses", "Dá whiskey aos cavalos da cidade");
			stringList.Add("Teaches bad words to native americans", "Ensinou palavrões aos povos nativos");
			stringList.Add("We suspect he's an alien", "Suspeitamos que seja um alienígena");
			stringList.Add("He left the toilet lid up!", "Esqueceu a tampa da privada levantada!");
			stringList.Add("Wants to waste money building a wall on our border", "Quer gastar dinheiro construindo um muro na fronteira");
			stringList.Add("No time for questions, just kill this man, fast!", "Sem tempo para perguntas, apenas mate este homem, rápido!");
			stringList.Add("You won\nthe amazing", "Você ganhou\na incrível");
			stringList.Add("To dig gold nuggets!", "Para quebrar pepitas de ouro!");
			stringList.Add("Do you like ''Westy West''?", "Você gostou do ''Westy West''?");
			stringList.Add("Rate it and help us improve the game!", "Avalie e nos ajude a melhorar!");
			stringList.Add("I have a secret, tap 5 stars!", "Tenho um segredo, selecione 5 estrelas!");
			stringList.Add ("What?", "Que?");
			stringList.Add ("Ok, you're not!", "Ok, você não é!");
			stringList.Add ("Don't you like this awesome game?", "Você não gostou desse jogão?");
			stringList.Add ("It's not fair!\n :(", "Não é justo!\n :(");
			stringList.Add ("Ok, we got it!", "Tudo bem, entendi!");
			stringList.Add ("We deserve better than that!\n:(", "Nós merecemos mais que isso!\n:(");
			stringList.Add ("Why?", "Por quê?");
			stringList.Add ("It's so unfair!\n :(", "Que injustiça!\n :(");
			stringList.Add ("Oh, come on!", "Ah, vamos lá!");
			stringList.Add ("One more star, please!", "Mais uma estrela, por favor?");
			stringList.Add ("Ohhh, we love you too!", "Ohhh, nós também te amamos!");
			stringList.Add ("You're the best player in the world!", "Você é o melhor jogador do mundo!");
			stringList.Add ("Seriously, we love you!", "Sério, nós te amamos!");
			stringList.Add ("You're awesome!", "Você é incrível!");
			stringList.Add ("You have a good taste!", "Você tem bom gosto!");
			stringList.Add ("You're our hero! We'll never forget that!", "Você é nosso herói! Nunca vamos esquecer disso!");

			// After this break the switch ends with no default branch. A language value matching
			// none of the three labels leaves the new dictionary empty.
			break;
		}

		// Logs the language after substitution, wrapped in Unity rich-text color tags for the
		// console. A French request logs "Chosen language English", which confirms which case
		// actually ran.
		Debug.Log ("<color=yellow>Chosen language "+ language +"</color>");

        // The flag is set only here, after every Add in the chosen case has run without throwing.
        // A completed table is the only condition under which later calls are skipped.
        isLanguageSet = true;
    }

    /// <summary>
    /// Returns the display text for a key in the current table, or the key itself when there is no
    /// entry. GetTranslation("YES") gives "SI" under Spanish and "YES" before SetLanguage has run,
    /// because the table is empty. A null argument makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public static string GetTranslation(string stringToTranslate)
    {
        // ContainsKey and the indexer each look up the key separately. The check makes sure the
        // indexer never throws KeyNotFoundException for a missing entry.
        if (stringList.ContainsKey(stringToTranslate))
            return stringList[stringToTranslate];

        // Any key the table does not hold, including one that differs only in case or whitespace,
        // comes back unchanged. Untranslated text is shown in its English key form rather than
        // causing an error.
        return stringToTranslate;

    }
}
