namespace EVRIVIK.Utilities {
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LibraryAvailableLanguages {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LibraryAvailableLanguages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("EVRIVIK.Utilities.LibraryAvailableLanguages", typeof(LibraryAvailableLanguages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ID_Abkhaz {
            get {
                return ResourceManager.GetString("ID_Abkhaz", resourceCulture);
            }
        }
        
        public static string ID_Afar {
            get {
                return ResourceManager.GetString("ID_Afar", resourceCulture);
            }
        }
        
        public static string ID_Afrikaans {
            get {
                return ResourceManager.GetString("ID_Afrikaans", resourceCulture);
            }
        }
        
        public static string ID_Akan {
            get {
                return ResourceManager.GetString("ID_Akan", resourceCulture);
            }
        }
        
        public static string ID_Albanian {
            get {
                return ResourceManager.GetString("ID_Albanian", resourceCulture);
            }
        }
        
        public static string ID_Amharic {
            get {
                return ResourceManager.GetString("ID_Amharic", resourceCulture);
            }
        }
        
        public static string ID_Arabic {
            get {
                return ResourceManager.GetString("ID_Arabic", resourceCulture);
            }
        }
        
        public static string ID_Aragonese {
            get {
                return ResourceManager.GetString("ID_Aragonese", resourceCulture);
            }
        }
        
        public static string ID_Armenian {
            get {
                return ResourceManager.GetString("ID_Armenian", resourceCulture);
            }
        }
        
        public static string ID_Assamese {
            get {
                return ResourceManager.GetString("ID_Assamese", resourceCulture);
            }
        }
        
        public static string ID_Avaric {
            get {
                return ResourceManager.GetString("ID_Avaric", resourceCulture);
            }
        }
        
        public static string ID_Avestan {
            get {
                return ResourceManager.GetString("ID_Avestan", resourceCulture);
            }
        }
        
        public static string ID_Aymara {
            get {
                return ResourceManager.GetString("ID_Aymara", resourceCulture);
            }
        }
        
        public static string ID_Azerbaijani {
            get {
                return ResourceManager.GetString("ID_Azerbaijani", resourceCulture);
            }
        }
        
        public static string ID_Bambara {
            get {
                return ResourceManager.GetString("ID_Bambara", resourceCulture);
            }
        }
        
        public static string ID_Bashkir {
            get {
                return ResourceManager.GetString("ID_Bashkir", resourceCulture);
            }
        }
        
        public static string ID_Basque {
            get {
                return ResourceManager.GetString("ID_Basque", resourceCulture);
            }
        }
        
        public static string ID_Belarusian {
            get {
                return ResourceManager.GetString("ID_Belarusian", resourceCulture);
            }
        }
        
        public static string ID_Bengali {
            get {
                return ResourceManager.GetString("ID_Bengali", resourceCulture);
            }
        }
        
        public static string ID_Bihari {
            get {
                return ResourceManager.GetString("ID_Bihari", resourceCulture);
            }
        }
        
        public static string ID_Bislama {
            get {
                return ResourceManager.GetString("ID_Bislama", resourceCulture);
            }
        }
        
        public static string ID_Bosnian {
            get {
                return ResourceManager.GetString("ID_Bosnian", resourceCulture);
            }
        }
        
        public static string ID_Breton {
            get {
                return ResourceManager.GetString("ID_Breton", resourceCulture);
            }
        }
        
        public static string ID_Bulgarian {
            get {
                return ResourceManager.GetString("ID_Bulgarian", resourceCulture);
            }
        }
        
        public static string ID_Burmese {
            get {
                return ResourceManager.GetString("ID_Burmese", resourceCulture);
            }
        }
        
        public static string ID_Catalan {
            get {
                return ResourceManager.GetString("ID_Catalan", resourceCulture);
            }
        }
        
        public static string ID_Chamorro {
            get {
                return ResourceManager.GetString("ID_Chamorro", resourceCulture);
            }
        }
        
        public static string ID_Chechen {
            get {
                return ResourceManager.GetString("ID_Chechen", resourceCulture);
            }
        }
        
        public static string ID_Chichewa {
            get {
                return ResourceManager.GetString("ID_Chichewa", resourceCulture);
            }
        }
        
        public static string ID_Chinese {
            get {
                return ResourceManager.GetString("ID_Chinese", resourceCulture);
            }
        }
        
        public static string ID_Chuvash {
            get {
                return ResourceManager.GetString("ID_Chuvash", resourceCulture);
            }
        }
        
        public static string ID_Cornish {
            get {
                return ResourceManager.GetString("ID_Cornish", resourceCulture);
            }
        }
        
        public static string ID_Corsican {
            get {
                return ResourceManager.GetString("ID_Corsican", resourceCulture);
            }
        }
        
        public static string ID_Cree {
            get {
                return ResourceManager.GetString("ID_Cree", resourceCulture);
            }
        }
        
        public static string ID_Croatian {
            get {
                return ResourceManager.GetString("ID_Croatian", resourceCulture);
            }
        }
        
        public static string ID_Czech {
            get {
                return ResourceManager.GetString("ID_Czech", resourceCulture);
            }
        }
        
        public static string ID_Danish {
            get {
                return ResourceManager.GetString("ID_Danish", resourceCulture);
            }
        }
        
        public static string ID_Divehi {
            get {
                return ResourceManager.GetString("ID_Divehi", resourceCulture);
            }
        }
        
        public static string ID_Dutch {
            get {
                return ResourceManager.GetString("ID_Dutch", resourceCulture);
            }
        }
        
        public static string ID_Dzongkha {
            get {
                return ResourceManager.GetString("ID_Dzongkha", resourceCulture);
            }
        }
        
        public static string ID_English {
            get {
                return ResourceManager.GetString("ID_English", resourceCulture);
            }
        }
        
        public static string ID_Esperanto {
            get {
                return ResourceManager.GetString("ID_Esperanto", resourceCulture);
            }
        }
        
        public static string ID_Estonian {
            get {
                return ResourceManager.GetString("ID_Estonian", resourceCulture);
            }
        }
        
        public static string ID_Ewe {
            get {
                return ResourceManager.GetString("ID_Ewe", resourceCulture);
            }
        }
        
        public static string ID_Faroese {
            get {
                return ResourceManager.GetString("ID_Faroese", resourceCulture);
            }
        }
        
        public static string ID_Fijian {
            get {
                return ResourceManager.GetString("ID_Fijian", resourceCulture);
            }
        }
        
        public static string ID_Finnish {
            get {
                return ResourceManager.GetString("ID_Finnish", resourceCulture);
            }
        }
        
        public static string ID_French {
            get {
                return ResourceManager.GetString("ID_French", resourceCulture);
            }
        }
        
        public static string ID_Fula {
            get {
                return ResourceManager.GetString("ID_Fula", resourceCulture);
            }
        }
        
        public static string ID_Galician {
            get {
                return ResourceManager.GetString("ID_Galician", resourceCulture);
            }
        }
        
        public static string ID_Ganda {
            get {
                return ResourceManager.GetString("ID_Ganda", resourceCulture);
            }
        }
        
        public static string ID_Georgian {
            get {
                return ResourceManager.GetString("ID_Georgian", resourceCulture);
            }
        }
        
        public static string ID_German {
            get {
                return ResourceManager.GetString("ID_German", resourceCulture);
            }
        }
        
        public static string ID_GreekModern {
            get {
                return ResourceManager.GetString("ID_GreekModern", resourceCulture);
            }
        }
        
        public static string ID_Guaran {
            get {
                return ResourceManager.GetString("ID_Guaran", resourceCulture);
            }
        }
        
        public static string ID_Gujarati {
            get {
                return ResourceManager.GetString("ID_Gujarati", resourceCulture);
            }
        }
        
        public static string ID_Haitian {
            get {
                return ResourceManager.GetString("ID_Haitian", resourceCulture);
            }
        }
        
        public static string ID_Hausa {
            get {
                return ResourceManager.GetString("ID_Hausa", resourceCulture);
            }
        }
        
        public static string ID_Hebrew {
            get {
                return ResourceManager.GetString("ID_Hebrew", resourceCulture);
            }
        }
        
        public static string ID_Herero {
            get {
                return ResourceManager.GetString("ID_Herero", resourceCulture);
            }
        }
        
        public static string ID_Hindi {
            get {
                return ResourceManager.GetString("ID_Hindi", resourceCulture);
            }
        }
        
        public static string ID_HiriMotu {
            get {
                return ResourceManager.GetString("ID_HiriMotu", resourceCulture);
            }
        }
        
        public static string ID_Hungarian {
            get {
                return ResourceManager.GetString("ID_Hungarian", resourceCulture);
            }
        }
        
        public static string ID_Icelandic {
            get {
                return ResourceManager.GetString("ID_Icelandic", resourceCulture);
            }
        }
        
        public static string ID_Ido {
            get {
                return ResourceManager.GetString("ID_Ido", resourceCulture);
            }
        }
        
        public static string ID_Igbo {
            get {
                return ResourceManager.GetString("ID_Igbo", resourceCulture);
            }
        }
        
        public static string ID_Indonesian {
            get {
                return ResourceManager.GetString("ID_Indonesian", resourceCulture);
            }
        }
        
        public static string ID_Interlingua {
            get {
                return ResourceManager.GetString("ID_Interlingua", resourceCulture);
            }
        }
        
        public static string ID_Interlingue {
            get {
                return ResourceManager.GetString("ID_Interlingue", resourceCulture);
            }
        }
        
        public static string ID_Inuktitut {
            get {
                return ResourceManager.GetString("ID_Inuktitut", resourceCulture);
            }
        }
        
        public static string ID_Inupiaq {
            get {
                return ResourceManager.GetString("ID_Inupiaq", resourceCulture);
            }
        }
        
        public static string ID_Irish {
            get {
                return ResourceManager.GetString("ID_Irish", resourceCulture);
            }
        }
        
        public static string ID_Italian {
            get {
                return ResourceManager.GetString("ID_Italian", resourceCulture);
            }
        }
        
        public static string ID_Japanese {
            get {
                return ResourceManager.GetString("ID_Japanese", resourceCulture);
            }
        }
        
        public static string ID_Javanese {
            get {
                return ResourceManager.GetString("ID_Javanese", resourceCulture);
            }
        }
        
        public static string ID_KalaallisutGreenlandic {
            get {
                return ResourceManager.GetString("ID_KalaallisutGreenlandic", resourceCulture);
            }
        }
        
        public static string ID_Kannada {
            get {
                return ResourceManager.GetString("ID_Kannada", resourceCulture);
            }
        }
        
        public static string ID_Kanuri {
            get {
                return ResourceManager.GetString("ID_Kanuri", resourceCulture);
            }
        }
        
        public static string ID_Kashmiri {
            get {
                return ResourceManager.GetString("ID_Kashmiri", resourceCulture);
            }
        }
        
        public static string ID_Kazakh {
            get {
                return ResourceManager.GetString("ID_Kazakh", resourceCulture);
            }
        }
        
        public static string ID_Khmer {
            get {
                return ResourceManager.GetString("ID_Khmer", resourceCulture);
            }
        }
        
        public static string ID_KikuyuGikuyu {
            get {
                return ResourceManager.GetString("ID_KikuyuGikuyu", resourceCulture);
            }
        }
        
        public static string ID_Kinyarwanda {
            get {
                return ResourceManager.GetString("ID_Kinyarwanda", resourceCulture);
            }
        }
        
        public static string ID_Kirundi {
            get {
                return ResourceManager.GetString("ID_Kirundi", resourceCulture);
            }
        }
        
        public static string ID_Komi {
            get {
                return ResourceManager.GetString("ID_Komi", resourceCulture);
            }
        }
        
        public static string ID_Kongo {
            get {
                return ResourceManager.GetString("ID_Kongo", resourceCulture);
            }
        }
        
        public static string ID_Korean {
            get {
                return ResourceManager.GetString("ID_Korean", resourceCulture);
            }
        }
        
        public static string ID_Kurdish {
            get {
                return ResourceManager.GetString("ID_Kurdish", resourceCulture);
            }
        }
        
        public static string ID_KwanyamaKuanyama {
            get {
                return ResourceManager.GetString("ID_KwanyamaKuanyama", resourceCulture);
            }
        }
        
        public static string ID_Kyrgyz {
            get {
                return ResourceManager.GetString("ID_Kyrgyz", resourceCulture);
            }
        }
        
        public static string ID_Lao {
            get {
                return ResourceManager.GetString("ID_Lao", resourceCulture);
            }
        }
        
        public static string ID_Latin {
            get {
                return ResourceManager.GetString("ID_Latin", resourceCulture);
            }
        }
        
        public static string ID_Latvian {
            get {
                return ResourceManager.GetString("ID_Latvian", resourceCulture);
            }
        }
        
        public static string ID_LimburgishLimburganLimburger {
            get {
                return ResourceManager.GetString("ID_LimburgishLimburganLimburger", resourceCulture);
            }
        }
        
        public static string ID_Lingala {
            get {
                return ResourceManager.GetString("ID_Lingala", resourceCulture);
            }
        }
        
        public static string ID_Lithuanian {
            get {
                return ResourceManager.GetString("ID_Lithuanian", resourceCulture);
            }
        }
        
        public static string ID_LubaKatanga {
            get {
                return ResourceManager.GetString("ID_LubaKatanga", resourceCulture);
            }
        }
        
        public static string ID_LuxembourgishLetzeburgesch {
            get {
                return ResourceManager.GetString("ID_LuxembourgishLetzeburgesch", resourceCulture);
            }
        }
        
        public static string ID_Macedonian {
            get {
                return ResourceManager.GetString("ID_Macedonian", resourceCulture);
            }
        }
        
        public static string ID_Malagasy {
            get {
                return ResourceManager.GetString("ID_Malagasy", resourceCulture);
            }
        }
        
        public static string ID_Malay {
            get {
                return ResourceManager.GetString("ID_Malay", resourceCulture);
            }
        }
        
        public static string ID_Malayalam {
            get {
                return ResourceManager.GetString("ID_Malayalam", resourceCulture);
            }
        }
        
        public static string ID_Maltese {
            get {
                return ResourceManager.GetString("ID_Maltese", resourceCulture);
            }
        }
        
        public static string ID_Manx {
            get {
                return ResourceManager.GetString("ID_Manx", resourceCulture);
            }
        }
        
        public static string ID_Maori {
            get {
                return ResourceManager.GetString("ID_Maori", resourceCulture);
            }
        }
        
        public static string ID_Marathi {
            get {
                return ResourceManager.GetString("ID_Marathi", resourceCulture);
            }
        }
        
        public static string ID_Marshallese {
            get {
                return ResourceManager.GetString("ID_Marshallese", resourceCulture);
            }
        }
        
        public static string ID_Mongolian {
            get {
                return ResourceManager.GetString("ID_Mongolian", resourceCulture);
            }
        }
        
        public static string ID_Nauru {
            get {
                return ResourceManager.GetString("ID_Nauru", resourceCulture);
            }
        }
        
        public static string ID_NavajoNavaho {
            get {
                return ResourceManager.GetString("ID_NavajoNavaho", resourceCulture);
            }
        }
        
        public static string ID_Ndonga {
            get {
                return ResourceManager.GetString("ID_Ndonga", resourceCulture);
            }
        }
        
        public static string ID_Nepali {
            get {
                return ResourceManager.GetString("ID_Nepali", resourceCulture);
            }
        }
        
        public static string ID_NorthernSami {
            get {
                return ResourceManager.GetString("ID_NorthernSami", resourceCulture);
            }
        }
        
        public static string ID_NorthNdebele {
            get {
                return ResourceManager.GetString("ID_NorthNdebele", resourceCulture);
            }
        }
        
        public static string ID_Norwegian {
            get {
                return ResourceManager.GetString("ID_Norwegian", resourceCulture);
            }
        }
        
        public static string ID_NorwegianBokmal {
            get {
                return ResourceManager.GetString("ID_NorwegianBokmal", resourceCulture);
            }
        }
        
        public static string ID_NorwegianNynorsk {
            get {
                return ResourceManager.GetString("ID_NorwegianNynorsk", resourceCulture);
            }
        }
        
        public static string ID_Nuosu {
            get {
                return ResourceManager.GetString("ID_Nuosu", resourceCulture);
            }
        }
        
        public static string ID_Occitan {
            get {
                return ResourceManager.GetString("ID_Occitan", resourceCulture);
            }
        }
        
        public static string ID_OjibweOjibwa {
            get {
                return ResourceManager.GetString("ID_OjibweOjibwa", resourceCulture);
            }
        }
        
        public static string ID_OldChurchSlavonicChurchSlavonicOldBulgarian {
            get {
                return ResourceManager.GetString("ID_OldChurchSlavonicChurchSlavonicOldBulgarian", resourceCulture);
            }
        }
        
        public static string ID_Oriya {
            get {
                return ResourceManager.GetString("ID_Oriya", resourceCulture);
            }
        }
        
        public static string ID_Oromo {
            get {
                return ResourceManager.GetString("ID_Oromo", resourceCulture);
            }
        }
        
        public static string ID_OssetianOssetic {
            get {
                return ResourceManager.GetString("ID_OssetianOssetic", resourceCulture);
            }
        }
        
        public static string ID_Pali {
            get {
                return ResourceManager.GetString("ID_Pali", resourceCulture);
            }
        }
        
        public static string ID_Panjabi {
            get {
                return ResourceManager.GetString("ID_Panjabi", resourceCulture);
            }
        }
        
        public static string ID_PashtoPushto {
            get {
                return ResourceManager.GetString("ID_PashtoPushto", resourceCulture);
            }
        }
        
        public static string ID_Persian {
            get {
                return ResourceManager.GetString("ID_Persian", resourceCulture);
            }
        }
        
        public static string ID_Polish {
            get {
                return ResourceManager.GetString("ID_Polish", resourceCulture);
            }
        }
        
        public static string ID_Portuguese {
            get {
                return ResourceManager.GetString("ID_Portuguese", resourceCulture);
            }
        }
        
        public static string ID_Quechua {
            get {
                return ResourceManager.GetString("ID_Quechua", resourceCulture);
            }
        }
        
        public static string ID_Romanian {
            get {
                return ResourceManager.GetString("ID_Romanian", resourceCulture);
            }
        }
        
        public static string ID_Romansh {
            get {
                return ResourceManager.GetString("ID_Romansh", resourceCulture);
            }
        }
        
        public static string ID_Russian {
            get {
                return ResourceManager.GetString("ID_Russian", resourceCulture);
            }
        }
        
        public static string ID_Samoan {
            get {
                return ResourceManager.GetString("ID_Samoan", resourceCulture);
            }
        }
        
        public static string ID_Sango {
            get {
                return ResourceManager.GetString("ID_Sango", resourceCulture);
            }
        }
        
        public static string ID_Sanskrit {
            get {
                return ResourceManager.GetString("ID_Sanskrit", resourceCulture);
            }
        }
        
        public static string ID_Sardinian {
            get {
                return ResourceManager.GetString("ID_Sardinian", resourceCulture);
            }
        }
        
        public static string ID_ScottishGaelic {
            get {
                return ResourceManager.GetString("ID_ScottishGaelic", resourceCulture);
            }
        }
        
        public static string ID_Serbian {
            get {
                return ResourceManager.GetString("ID_Serbian", resourceCulture);
            }
        }
        
        public static string ID_Shona {
            get {
                return ResourceManager.GetString("ID_Shona", resourceCulture);
            }
        }
        
        public static string ID_Sindhi {
            get {
                return ResourceManager.GetString("ID_Sindhi", resourceCulture);
            }
        }
        
        public static string ID_SinhalaSinhalese {
            get {
                return ResourceManager.GetString("ID_SinhalaSinhalese", resourceCulture);
            }
        }
        
        public static string ID_Slovak {
            get {
                return ResourceManager.GetString("ID_Slovak", resourceCulture);
            }
        }
        
        public static string ID_Slovene {
            get {
                return ResourceManager.GetString("ID_Slovene", resourceCulture);
            }
        }
        
        public static string ID_Somali {
            get {
                return ResourceManager.GetString("ID_Somali", resourceCulture);
            }
        }
        
        public static string ID_SouthAzerbaijani {
            get {
                return ResourceManager.GetString("ID_SouthAzerbaijani", resourceCulture);
            }
        }
        
        public static string ID_SouthernSotho {
            get {
                return ResourceManager.GetString("ID_SouthernSotho", resourceCulture);
            }
        }
        
        public static string ID_SouthNdebele {
            get {
                return ResourceManager.GetString("ID_SouthNdebele", resourceCulture);
            }
        }
        
        public static string ID_Spanish {
            get {
                return ResourceManager.GetString("ID_Spanish", resourceCulture);
            }
        }
        
        public static string ID_Sundanese {
            get {
                return ResourceManager.GetString("ID_Sundanese", resourceCulture);
            }
        }
        
        public static string ID_Swahili {
            get {
                return ResourceManager.GetString("ID_Swahili", resourceCulture);
            }
        }
        
        public static string ID_Swati {
            get {
                return ResourceManager.GetString("ID_Swati", resourceCulture);
            }
        }
        
        public static string ID_Swedish {
            get {
                return ResourceManager.GetString("ID_Swedish", resourceCulture);
            }
        }
        
        public static string ID_Tagalog {
            get {
                return ResourceManager.GetString("ID_Tagalog", resourceCulture);
            }
        }
        
        public static string ID_Tahitian {
            get {
                return ResourceManager.GetString("ID_Tahitian", resourceCulture);
            }
        }
        
        public static string ID_Tajik {
            get {
                return ResourceManager.GetString("ID_Tajik", resourceCulture);
            }
        }
        
        public static string ID_Tamil {
            get {
                return ResourceManager.GetString("ID_Tamil", resourceCulture);
            }
        }
        
        public static string ID_Tatar {
            get {
                return ResourceManager.GetString("ID_Tatar", resourceCulture);
            }
        }
        
        public static string ID_Telugu {
            get {
                return ResourceManager.GetString("ID_Telugu", resourceCulture);
            }
        }
        
        public static string ID_Thai {
            get {
                return ResourceManager.GetString("ID_Thai", resourceCulture);
            }
        }
        
        public static string ID_TibetanStandardTibetanCentral {
            get {
                return ResourceManager.GetString("ID_TibetanStandardTibetanCentral", resourceCulture);
            }
        }
        
        public static string ID_Tigrinya {
            get {
                return ResourceManager.GetString("ID_Tigrinya", resourceCulture);
            }
        }
        
        public static string ID_Tonga {
            get {
                return ResourceManager.GetString("ID_Tonga", resourceCulture);
            }
        }
        
        public static string ID_Tsonga {
            get {
                return ResourceManager.GetString("ID_Tsonga", resourceCulture);
            }
        }
        
        public static string ID_Tswana {
            get {
                return ResourceManager.GetString("ID_Tswana", resourceCulture);
            }
        }
        
        public static string ID_Turkish {
            get {
                return ResourceManager.GetString("ID_Turkish", resourceCulture);
            }
        }
        
        public static string ID_Turkmen {
            get {
                return ResourceManager.GetString("ID_Turkmen", resourceCulture);
            }
        }
        
        public static string ID_Twi {
            get {
                return ResourceManager.GetString("ID_Twi", resourceCulture);
            }
        }
        
        public static string ID_Ukrainian {
            get {
                return ResourceManager.GetString("ID_Ukrainian", resourceCulture);
            }
        }
        
        public static string ID_Urdu {
            get {
                return ResourceManager.GetString("ID_Urdu", resourceCulture);
            }
        }
        
        public static string ID_UyghurUighur {
            get {
                return ResourceManager.GetString("ID_UyghurUighur", resourceCulture);
            }
        }
        
        public static string ID_Uzbek {
            get {
                return ResourceManager.GetString("ID_Uzbek", resourceCulture);
            }
        }
        
        public static string ID_Venda {
            get {
                return ResourceManager.GetString("ID_Venda", resourceCulture);
            }
        }
        
        public static string ID_Vietnamese {
            get {
                return ResourceManager.GetString("ID_Vietnamese", resourceCulture);
            }
        }
        
        public static string ID_Volapak {
            get {
                return ResourceManager.GetString("ID_Volapak", resourceCulture);
            }
        }
        
        public static string ID_Walloon {
            get {
                return ResourceManager.GetString("ID_Walloon", resourceCulture);
            }
        }
        
        public static string ID_Welsh {
            get {
                return ResourceManager.GetString("ID_Welsh", resourceCulture);
            }
        }
        
        public static string ID_WesternFrisian {
            get {
                return ResourceManager.GetString("ID_WesternFrisian", resourceCulture);
            }
        }
        
        public static string ID_Wolof {
            get {
                return ResourceManager.GetString("ID_Wolof", resourceCulture);
            }
        }
        
        public static string ID_Xhosa {
            get {
                return ResourceManager.GetString("ID_Xhosa", resourceCulture);
            }
        }
        
        public static string ID_Yiddish {
            get {
                return ResourceManager.GetString("ID_Yiddish", resourceCulture);
            }
        }
        
        public static string ID_Yoruba {
            get {
                return ResourceManager.GetString("ID_Yoruba", resourceCulture);
            }
        }
        
        public static string ID_ZhuangChuang {
            get {
                return ResourceManager.GetString("ID_ZhuangChuang", resourceCulture);
            }
        }
        
        public static string ID_Zulu {
            get {
                return ResourceManager.GetString("ID_Zulu", resourceCulture);
            }
        }
    }
}
