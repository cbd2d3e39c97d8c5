-- The game's local tables: items (shop, rewards) and avatars.
CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT NOT NULL, explain TEXT NOT NULL, sell INTEGER NOT NULL);
CREATE TABLE heads (id INTEGER PRIMARY KEY, des TEXT NOT NULL, day INTEGER NOT NULL);
-- Items given by activation codes (ids 900-999).
INSERT INTO item (id, name, explain, sell) VALUES (901, '抽卡券', '衣柜抽卡用的券', 0);
INSERT INTO item (id, name, explain, sell) VALUES (902, '服装碎片', '集齐可合成服装', 0);
INSERT INTO item (id, name, explain, sell) VALUES (903, '520限定套装', '520活动限定的套装', 0);
INSERT INTO item (id, name, explain, sell) VALUES (904, '钻石', '可在商城使用', 0);
-- Avatars: the picker's order is the avatar id (touxiang_man_0, 1, ...).
INSERT INTO heads (des, day) VALUES ('初始头像', 0);
INSERT INTO heads (des, day) VALUES ('初始头像', 0);
INSERT INTO heads (des, day) VALUES ('与她相识第2天解锁', 2);
INSERT INTO heads (des, day) VALUES ('与她相识第3天解锁', 3);
INSERT INTO heads (des, day) VALUES ('与她相识第5天解锁', 5);
INSERT INTO heads (des, day) VALUES ('与她相识第7天解锁', 7);
