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
-- The shop catalogue's items (Shop/shop_china.json), ids 101-110.
INSERT INTO item (id, name, explain, sell) VALUES
  (101, '一袋金币', '1000金币', 0),
  (102, '一箱金币', '6000金币', 0),
  (103, '一袋宝石', '60宝石', 0),
  (104, '一箱宝石', '300宝石', 0),
  (105, '一把宝石', '20宝石', 0),
  (106, '蛋挞', '送给女孩,好感度+5', 100),
  (107, '玫瑰花', '送给女孩,好感度+20', 10),
  (108, '碎花连衣裙', '解锁一套连衣裙', 60),
  (109, '会员礼盒', '会员每日礼盒', 250),
  (110, '钻石项链', '送给女孩,好感度+100', 25);
