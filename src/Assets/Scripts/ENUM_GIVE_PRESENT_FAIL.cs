// 送礼失败即 ENUM_SeekGivePresentFail (GSTR.dictGivePresentFailTipsTxt 的键)
global using ENUM_GIVE_PRESENT_FAIL = ENUM_SeekGivePresentFail;
