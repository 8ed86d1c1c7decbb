// 侦查失败即 ENUM_SeekGoodWillFail (GSTR.dictSeekFailTipsTxt 的键)
global using ENUM_SEEK_FAIL = ENUM_SeekGoodWillFail;
